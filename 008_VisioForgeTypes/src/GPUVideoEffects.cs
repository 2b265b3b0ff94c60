namespace VisioForge.Types.GPUVideoEffects
{
    using System.Linq;

    /// <summary>
    /// Common state of a GPU video effect: name, on/off, time window (msec) and the change flag the processors read.
    /// Setting any value raises UpdateRequired.
    /// </summary>
    public abstract class VFGPUVideoEffectBase : IVFGPUVideoEffect
    {
        private bool _enabled = true;

        public string Name { get; set; }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                UpdateRequired = true;
            }
        }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        public bool UpdateRequired { get; set; } = true;

        public abstract VFGPUVideoEffectType GetEffectType();

        /// <summary>
        /// Type, name and settings as "key=value" pairs (the processors save effects by this text).
        /// </summary>
        public override string ToString()
        {
            var values = GetType().GetProperties().Where(p => p.Name != nameof(UpdateRequired)).Select(p => p.Name + "=" + p.GetValue(this));
            return GetEffectType() + ";" + string.Join(";", values);
        }
    }

    /// <summary>
    /// An effect set by one whole-number value.
    /// </summary>
    public abstract class VFGPUVideoEffectValueBase : VFGPUVideoEffectBase
    {
        private int _value;

        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                UpdateRequired = true;
            }
        }
    }

    public class VFGPUVideoEffectSaturation : VFGPUVideoEffectValueBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Saturation;
    }

    public class VFGPUVideoEffectContrast : VFGPUVideoEffectValueBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Contrast;
    }

    public class VFGPUVideoEffectBrightness : VFGPUVideoEffectValueBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Brightness;
    }

    public class VFGPUVideoEffectDarkness : VFGPUVideoEffectValueBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Darkness;
    }

    public class VFGPUVideoEffectBlur : VFGPUVideoEffectValueBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Blur;
    }

    public class VFGPUVideoEffectMonoChrome : VFGPUVideoEffectBase
    {
        private System.Drawing.Color _value = System.Drawing.Color.White;

        public System.Drawing.Color Value
        {
            get => _value;
            set
            {
                _value = value;
                UpdateRequired = true;
            }
        }

        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.MonoChrome;
    }

    public class VFGPUVideoEffectPixelate : VFGPUVideoEffectBase
    {
        private System.Drawing.Point _pixelcounts = new System.Drawing.Point(64, 64);

        public System.Drawing.Point PixelCounts
        {
            get => _pixelcounts;
            set
            {
                _pixelcounts = value;
                UpdateRequired = true;
            }
        }

        private int _brickoffset;

        public int BrickOffset
        {
            get => _brickoffset;
            set
            {
                _brickoffset = value;
                UpdateRequired = true;
            }
        }

        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Pixelate;
    }

    public class VFGPUVideoEffectDirectionalBlur : VFGPUVideoEffectBase
    {
        private int _angle;

        public int Angle
        {
            get => _angle;
            set
            {
                _angle = value;
                UpdateRequired = true;
            }
        }

        private int _amount;

        public int Amount
        {
            get => _amount;
            set
            {
                _amount = value;
                UpdateRequired = true;
            }
        }

        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.DirectionalBlur;
    }

    public class VFGPUVideoEffectEmboss : VFGPUVideoEffectBase
    {
        private int _value;

        public int Value
        {
            get => _value;
            set
            {
                _value = value;
                UpdateRequired = true;
            }
        }

        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Emboss;
        public float Width { get; set; }

        public float Amount { get; set; }

    }

    public class VFGPUVideoEffectSharpen : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Sharpen;
    }

    public class VFGPUVideoEffectOldMovie : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.OldMovie;
    }

    public class VFGPUVideoEffectNightVision : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.NightVision;
    }

    public class VFGPUVideoEffectInvert : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Invert;
    }

    public class VFGPUVideoEffectGrayscale : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Greyscale;
    }

    public class VFGPUVideoEffectDenoise : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Denoise;
    }

    public class VFGPUVideoEffectDeinterlaceBlend : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.DeinterlaceBlend;
    }

    public class VFGPUVideoEffectContour : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Contour;
    }

    public class VFGPUVideoEffectEquirectangular360 : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.Equirectangular360;
        public float Roll { get; set; }

        public float Yaw { get; set; }

        public float Pitch { get; set; }

        public int Fov { get; set; }

    }

    public class VFGPUVideoEffectEquiangularCubemap360 : VFGPUVideoEffectBase
    {
        public override VFGPUVideoEffectType GetEffectType() => VFGPUVideoEffectType.EquiangularCubemap360;
        public float Roll { get; set; }

        public float Yaw { get; set; }

        public float Pitch { get; set; }

        public int Fov { get; set; }

    }
}
