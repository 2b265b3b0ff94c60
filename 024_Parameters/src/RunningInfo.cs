/*
 * Lazily builds one shared holder that owns a GeneralConfig and a SkinConfig, both created on the
 * first Instance access. The setters replace either object for every later caller, since all of
 * them reach the same instance.
 */
namespace Parameters
{
    /// <summary>
    /// 保存运行时期相关配置， 这个设计模式就是所谓的Globals类
    /// </summary>
    public class RunningInfo
    {
        private static RunningInfo _this = null;

        private GeneralConfig _generalConfig = null;
        private SkinConfig _skinConfig = null;

        public static RunningInfo Instance
        {
            get
            {
                if (_this == null)
                {
                    _this = new RunningInfo();
                    // _this is stored before _Init runs, so if either constructor throws, the
                    // instance stays stored with a null field and later Instance calls skip _Init.
                    _this._Init();
                }
                return _this;
            }
        }

        public GeneralConfig GeneralConfig
        {
            set {
                this._generalConfig = value;
            }
            get {
                return this._generalConfig;
            }
        }

        public SkinConfig SkinConfig
        {
            set
            {
                this._skinConfig = value;
            }
            get
            {
                return this._skinConfig;
            }
        }

        private RunningInfo()
        {
        }

        private void _Init()
        {
            _generalConfig = new GeneralConfig();
            _skinConfig = new SkinConfig();
        }
    }
}
