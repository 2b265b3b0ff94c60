using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// SDK Media Player class
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Video Effects
        /// </summary>
        /// <remarks>Use it for filtering colors out of the video</remarks>
        /// <param name="id">Filter ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Is filter enabled</param>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="secondMode">Second mode</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Filter_Blue(int id, int startTime, int stopTime, bool enabled, int min, int max,
                                              bool secondMode)
        {
#if !VFGLS
            try
            {
                var effectAdded = false;

                for (int i = 0; i < FEffectList.Count; i++)
                {
                    VFVideoEffect eff = FEffectList[i];

                    if (eff.smp.ID == id)
                    {
                        eff.smp.ID = id;
                        eff.smp.StartTime = startTime;
                        eff.smp.StopTime = stopTime;
                        eff.smp.Enabled = enabled;
                        if (secondMode)
                        {
                            eff.smp.Type = (int)VFVideoEffectType.ProfessionalFilterBlue2;
                        }
                        else
                        {
                            eff.smp.Type = (int)VFVideoEffectType.ProfessionalFilterBlue;
                        }

                        eff.smp.MinI = min;
                        eff.smp.MaxI = max;

                        if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                        {
                            if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                            {
                                dsVideoEffects.EffectsIntf.effect_settings = eff.smp;
                            }
                        }
                        effectAdded = true;
                        break;
                    }
                }

                if (!effectAdded)
                {
                    VFVideoEffect effect = new VFVideoEffect();
                    DefaultEffect(ref effect);

                    effect.smp.ID = id;
                    effect.smp.StartTime = startTime;
                    effect.smp.StopTime = stopTime;
                    effect.smp.Enabled = enabled;

                    if (secondMode)
                    {
                        effect.smp.Type = (int)VFVideoEffectType.ProfessionalFilterBlue2;
                    }
                    else
                    {
                        effect.smp.Type = (int)VFVideoEffectType.ProfessionalFilterBlue;
                    }
                    effect.smp.MinI = min;
                    effect.smp.MaxI = max;

                    FEffectList.Add(effect);

                    if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(effect.smp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Filter_Blue + e.ToString());
                }
            }
#endif
        }

        /// <summary>
        /// Video Effects
        /// </summary>
        /// <remarks>Use it for filtering colors out of the video</remarks>
        /// <param name="id">Filter ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Is filter enabled</param>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="secondMode">Second mode</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Filter_Red(int id, int startTime, int stopTime, bool enabled, int min, int max,
                                             bool secondMode)
        {
#if !VFGLS
            try
            {
                var effectAdded = false;
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    VFVideoEffect eff = FEffectList[i];

                    if (eff.smp.ID == id)
                    {
                        effectAdded = true;
                        eff.smp.ID = id;
                        eff.smp.StartTime = startTime;
                        eff.smp.StopTime = stopTime;
                        eff.smp.Enabled = enabled;

                        if (secondMode)
                        {
                            eff.smp.Type = (int)VFVideoEffectType.ProfessionalFilterRed2;
                        }
                        else
                        {
                            eff.smp.Type = (int)VFVideoEffectType.ProfessionalFilterRed;
                        }

                        eff.smp.MinI = min;
                        eff.smp.MaxI = max;

                        if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                        {
                            if (dsVideoEffects != null)
                            {
                                if (dsVideoEffects.IntfAvailable)
                                {
                                    dsVideoEffects.EffectsIntf.effect_settings = eff.smp;
                                }
                            }
                        }

                        break;
                    }
                }

                if (!effectAdded)
                {
                    VFVideoEffect effect = new VFVideoEffect();
                    DefaultEffect(ref effect);

                    effect.smp.ID = id;
                    effect.smp.StartTime = startTime;
                    effect.smp.StopTime = stopTime;
                    effect.smp.Enabled = enabled;

                    if (secondMode)
                    {
                        effect.smp.Type = (int)VFVideoEffectType.ProfessionalFilterRed2;
                    }
                    else
                    {
                        effect.smp.Type = (int)VFVideoEffectType.ProfessionalFilterRed;
                    }

                    effect.smp.MinI = min;
                    effect.smp.MaxI = max;

                    FEffectList.Add(effect);

                    if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(effect.smp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    Logger.Error(GetFilterRedResource() + e.ToString());
                }
            }
#endif
        }

        /// <summary>
        /// Video Effects
        /// </summary>
        /// <remarks>Use it for filtering colors out of the video</remarks>
        /// <param name="id">Filter ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Is filter enabled</param>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="secondMode">Enable second mode</param>     
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Filter_Green(int id, int startTime, int stopTime, bool enabled, int min, int max,
                                               bool secondMode)
        {
#if !VFGLS
            try
            {
                bool effectAdded = false;
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    VFVideoEffect eff = FEffectList[i];

                    if (eff.smp.ID == id)
                    {
                        effectAdded = true;

                        eff.smp.ID = id;
                        eff.smp.StartTime = startTime;
                        eff.smp.StopTime = stopTime;
                        eff.smp.Enabled = enabled;
                        if (secondMode)
                        {
                            eff.smp.Type = (int)VFVideoEffectType.ProfessionalFilterGreen2;
                        }
                        else
                        {
                            eff.smp.Type = (int)VFVideoEffectType.ProfessionalFilterGreen;
                        }

                        eff.smp.MinI = min;
                        eff.smp.MaxI = max;

                        if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                        {
                            if (dsVideoEffects != null)
                            {
                                if (dsVideoEffects.IntfAvailable)
                                {
                                    dsVideoEffects.EffectsIntf.effect_settings = eff.smp;
                                }
                            }
                        }

                        break;
                    }
                }

                if (!effectAdded)
                {
                    VFVideoEffect effect = new VFVideoEffect();
                    DefaultEffect(ref effect);

                    effect.smp.ID = id;
                    effect.smp.StartTime = startTime;
                    effect.smp.StopTime = stopTime;
                    effect.smp.Enabled = enabled;

                    if (secondMode)
                    {
                        effect.smp.Type = (int)VFVideoEffectType.ProfessionalFilterGreen2;
                    }
                    else
                    {
                        effect.smp.Type = (int)VFVideoEffectType.ProfessionalFilterGreen;
                    }

                    effect.smp.MinI = min;
                    effect.smp.MaxI = max;

                    FEffectList.Add(effect);

                    if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(effect.smp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Filter_Green + e.Message);
                }
            }
#endif
        }
        /// <summary>
        /// Video Effects - Marble
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Is filter enabled</param>
        /// <param name="scale">Scale</param>
        /// <param name="turbulence">Turbulence</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Marble(int id, int startTime, int stopTime, bool enabled, double scale,
                                         int turbulence)
        {
#if !VFGLS
            try
            {
                bool effectAdded = false;
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    VFVideoEffect eff = FEffectList[i];

                    if (eff.smp.ID == id)
                    {
                        effectAdded = true;

                        eff.smp.ID = id;
                        eff.smp.StartTime = startTime;
                        eff.smp.StopTime = stopTime;
                        eff.smp.Enabled = enabled;
                        eff.smp.Type = (int)VFVideoEffectType.ProfessionalMarble;
                        eff.smp.ScaleD = scale;
                        eff.smp.TurbulenceI = turbulence;

                        if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                        {
                            if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                            {
                                dsVideoEffects.EffectsIntf.effect_settings = eff.smp;
                            }
                        }

                        break;
                    }
                }

                if (!effectAdded)
                {
                    VFVideoEffect effect = new VFVideoEffect();
                    DefaultEffect(ref effect);

                    effect.smp.ID = id;
                    effect.smp.StartTime = startTime;
                    effect.smp.StopTime = stopTime;
                    effect.smp.Enabled = enabled;

                    effect.smp.Type = (int)VFVideoEffectType.ProfessionalMarble;
                    effect.smp.ScaleD = scale;
                    effect.smp.TurbulenceI = turbulence;

                    FEffectList.Add(effect);

                    if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(effect.smp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Marble + e.ToString());
                }
            }
#endif
        }

        #region Video Effects
        #region Shake: CrazyShakeDown
        /// <summary>
        /// Video Effects
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Is filter enabled</param>
        /// <param name="factor">factor</param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_ShakeDown(int id, int startTime, int stopTime, bool enabled, int factor)
        {
#if !VFGLS
            try
            {
                bool effectAdded = false;
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    VFVideoEffect eff = FEffectList[i];

                    if (eff.smp.ID == id)
                    {
                        effectAdded = true;
                        eff.smp.ID = id;
                        eff.smp.StartTime = startTime;
                        eff.smp.StopTime = stopTime;
                        eff.smp.Enabled = enabled;
                        eff.smp.Type = (int)VFVideoEffectType.ProfessionalCrazyShakeDown;
                        eff.smp.FactorI = factor;

                        if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                        {
                            if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                            {
                                dsVideoEffects.EffectsIntf.effect_settings = eff.smp;
                            }
                        }
                        break;
                    }
                }

                if (!effectAdded)
                {
                    VFVideoEffect effect = new VFVideoEffect();
                    DefaultEffect(ref effect);

                    effect.smp.ID = id;
                    effect.smp.StartTime = startTime;
                    effect.smp.StopTime = stopTime;
                    effect.smp.Enabled = enabled;
                    effect.smp.Type = (int)VFVideoEffectType.ProfessionalCrazyShakeDown;
                    effect.smp.FactorI = factor;

                    FEffectList.Add(effect);

                    if (Status == VFMediaPlayerStatus.Running || Status == VFMediaPlayerStatus.Paused)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(effect.smp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    Logger.Error(GetShakeDownResource() + e.ToString());
                }
            }
#endif
        }
        #endregion      
        #endregion      

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintHandler(object sender, System.Windows.Forms.PaintEventArgs e)
        {
#if !VFGLS
            if (Video_Renderer == VFVideoRenderer.EnhancedVideoRenderer && dsMainScreen != null)
            {
                IntPtr hdc = e.Graphics.GetHdc();
                try
                {
                    IVMRWindowlessControl9 dx = dsMainScreen.dsPlayerVMRWindowlessControl;
                    if (dx != null)
                    {
                        dx.RepaintVideo(FHost.Handle, hdc);
                    }
                }
                catch
                {
                }

                e.Graphics.ReleaseHdc(hdc);
            }
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResizeMoveHandler(object sender, System.EventArgs e)
        {
#if !VFGLS
            try
            {
                if (Video_Renderer == VFVideoRenderer.EnhancedVideoRenderer && dsMainScreen != null)
                {
                    IVMRWindowlessControl9 pWC = dsMainScreen.dsPlayerVMRWindowlessControl;
                    if (pWC != null)
                        pWC.SetVideoPosition(null, DsRect.FromRectangle(FHost.ClientRectangle));
                }
            }
            catch
            {
            }
#endif
        }
    }
}
