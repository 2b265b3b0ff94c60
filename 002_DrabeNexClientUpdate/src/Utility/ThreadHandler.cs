using System.ComponentModel;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 后台线程（报告进度，完成事件回到界面线程）
    /// </summary>
    public class ThreadHandler : BackgroundWorker
    {
        public ThreadHandler()
        {
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
        }
    }
}
