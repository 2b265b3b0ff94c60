using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX;
using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Sharpen effect
    /// </summary>
    public class SharpenEffect : ShaderEffect
    {
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public EffectHandle Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public EffectHandle Height { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharpenEffect"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public SharpenEffect(Device device)
            : base(device, VFGPUVideoEffectType.Sharpen)
        {
            // Handles are looked up once by the shader's parameter names, which are capitalized,
            // unlike the lowercase keys that SetData matches.
            this.Width = this.VideoShader.GetParameter(null, "Width");
            this.Height = this.VideoShader.GetParameter(null, "Height");
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void SetData(EffectData data)
        {
            for (int i = 0; i < data.Data.Count(); i++)
            {
                // Entries with a null key are skipped. Keys the switch does not list are ignored,
                // so a misspelled key leaves the shader value unchanged without any error.
                string data_name = data.Data[i].Key;
                if (data_name == null)
                {
                    continue;
                }
                switch (data_name)
                {
                    case "width":
                        // This unboxes the value, so it must be a boxed float. A boxed int or
                        // double throws InvalidCastException. GetData always stores floats. If a
                        // key repeats, the last entry wins.
                        this.VideoShader.SetValue(this.Width, (float)data.Data[i].Value);
                        break;
                    case "height":
                        this.VideoShader.SetValue(this.Height, (float)data.Data[i].Value);
                        break;
                }
            }

            // Committed once after all values are set, so changes made during an active pass reach
            // the device before drawing.
            this.VideoShader.CommitChanges();
        }

        /// <summary>
        /// Begins this instance.
        /// </summary>
        public override void Begin()
        {
            base.Begin();
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="stopTime">The stop time.</param>
        /// <returns></returns>
        public static EffectData GetData(float width, float height, bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();

            // These keys must match the case labels in SetData exactly. The floats are boxed here
            // and unboxed there.
            list.Add(new KeyValuePair<string, object>("width", width));
            list.Add(new KeyValuePair<string, object>("height", height));

            return new EffectData(VFGPUVideoEffectType.Sharpen, list.ToArray(), enabled, startTime, stopTime);
        }
    }
}
