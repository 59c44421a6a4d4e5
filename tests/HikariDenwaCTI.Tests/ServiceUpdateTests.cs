// 001 (サービス更新ヘルパー)。インストーラーと同じく exe を引数付きで起動する。
// Mono には Windows のサービスマネージャーが無い (ServiceController が NotImplementedException) が、例外を飲み込んで 0 で終わる。
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace HikariDenwaCTI.Tests
{
    public class ServiceUpdateTests
    {
        [Fact]
        public void SmartConnectServiceOn_ExitsZero()
        {
            var si = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hikari_Denwa_CTI_ServiceUpdate.exe") + "\" SmartConnectService ON");
            si.UseShellExecute = false;
            using (Process p = Process.Start(si))
            {
                Assert.True(p.WaitForExit(30000));
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
