/*
 * Starts or stops one of two named Windows services: the first argument names it, and the second,
 * ON or OFF in any case, gives the wanted state.
 */
using System;
using System.ServiceProcess;

namespace Hikari_Denwa_CTI_ServiceUpdate
{
    class Program
    {
        static void Main(string[] args)
        {
            // The empty catch swallows every exception, such as missing arguments or a service
            // that is not installed, so failures end the program silently.
            try
            {
                if (args[0] == "SmartConnectService_FAX" || args[0] == "SmartConnectService")
                {
                    using (ServiceController service_controller = new ServiceController(args[0]))
                    {
                        // 現在の状態更新
                        service_controller.Refresh();

                        // サービス起動中でインストールオフの場合サービス停止
                        if (service_controller.Status == ServiceControllerStatus.Running && args[1].ToUpper() == "OFF")
                        {
                            // Stop waits until the service has stopped, so that the caller can
                            // uninstall it next. Start only sends the request.
                            service_controller.Stop();
                            // With no timeout given, this blocks until the service reaches
                            // Stopped.
                            service_controller.WaitForStatus(ServiceControllerStatus.Stopped);
                        }
                        // サービス停止中でインストールオンの場合サービス起動
                        else if (service_controller.Status == ServiceControllerStatus.Stopped && args[1].ToUpper() == "ON")
                        {
                            // A service that is pending or paused matches neither branch and is
                            // left as it is.
                            service_controller.Start();
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
