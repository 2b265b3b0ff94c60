using System;
using System.Windows.Forms;

namespace DrabeNex.ClientUpdate
{
    static class Program
    {
        /// <summary>
        /// 参数：启动类型("1"/"3") [是否安装程序升级 true/false] [是否同时升级dlls true/false]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain1 form = new frmMain1();
            form.StartType = args.Length > 0 ? args[0] : "3";
            form.isSetupUpdate = args.Length > 1 && IsTrue(args[1]);
            form.isDLLUpdate = args.Length > 2 && IsTrue(args[2]);
            Application.Run(form);
        }

        private static bool IsTrue(string arg)
        {
            return arg == "1" || arg.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
