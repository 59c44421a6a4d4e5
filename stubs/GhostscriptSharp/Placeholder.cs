namespace GhostscriptSharp { }
