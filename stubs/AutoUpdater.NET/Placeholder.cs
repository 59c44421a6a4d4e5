namespace AutoUpdaterDotNET { }
