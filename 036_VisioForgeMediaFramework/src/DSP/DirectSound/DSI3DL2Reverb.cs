/*
 * Wraps the DirectSound I3DL2 reverb effect as a DMO filter. Each public property keeps a clamped
 * copy of its value in a field and marks the filter as changed, but nothing reaches the effect
 * until Init or the next Process call. Init creates the DMO, binds the reverb interface, and then
 * either pushes the pending settings or fills the fields from the effect's current state. Process
 * applies pending changes before handing the buffer to the base filter, so property writes take
 * effect at the next buffer. After every push the fields are read back from the effect, so the
 * getters report what it holds rather than what was requested.
 */
using System;

using VisioForge.Shared;
using VisioForge.Types;

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    /// <summary>
    /// Properties can be set before Init. Their values wait in the backing fields, and hasChanged
    /// stays set until Process clears it, so the values are pushed once the effect exists.
    /// </summary>
    public class DSI3DL2Reverb: VisioForge.MediaFramework.DSP.DirectSound.DMOBaseFilter
    {
        /// <summary>
        /// Reverb one-stop shop.
        /// </summary>
        public DSI3DL2Reverb(bool enabled): base(enabled)
        {
        }

        /// <summary>
        /// Stays null until Init runs, and is also null if the DMO object does not expose the
        /// reverb interface. Every read and write of effect state goes through this reference.
        /// </summary>
        private IDirectSoundFXI3DL2Reverb fxInterface;

        /// <summary>
        /// Every property setter sets this flag, including a Preset write of the value already
        /// held. Init and Process check it to decide whether to push the fields to the effect, and
        /// only Process clears it.
        /// </summary>
        private bool hasChanged;

        /// <summary>
        /// Set when Preset is given a value other than the one held; only then is the preset sent.
        /// </summary>
        private bool presetChanged;

        /// <summary>
        /// Each underscore field below backs one property. A field is written either by its setter,
        /// which clamps the value, or by GetParameters, which copies the effect's value without
        /// clamping.
        /// </summary>
        private int _Room;

        public int Room
        {
            get
            {
                return this.GetRoom();
            }
            set
            {
                this.SetRoom(value);
            }
        }

        private int _RoomHF;

        public int RoomHF
        {
            get
            {
                return this.GetRoomHF();
            }
            set
            {
                this.SetRoomHF(value);
            }
        }

        private float _RoomRolloffFactor;

        public float RoomRolloffFactor
        {
            get
            {
                return this.GetRoomRolloffFactor();
            }
            set
            {
                this.SetRoomRolloffFactor(value);
            }
        }

        private float _DecayTime;

        public float DecayTime
        {
            get
            {
                return this.GetDecayTime();
            }
            set
            {
                this.SetDecayTime(value);
            }
        }

        private float _DecayHFRatio;

        public float DecayHFRatio
        {
            get
            {
                return this.GetDecayHFRatio();
            }
            set
            {
                this.SetDecayHFRatio(value);
            }
        }

        private int _Reflections;

        public int Reflections
        {
            get
            {
                return this.GetReflections();
            }
            set
            {
                this.SetReflections(value);
            }
        }

        private float _ReflectionsDelay;

        public float ReflectionsDelay
        {
            get
            {
                return this.GetReflectionsDelay();
            }
            set
            {
                this.SetReflectionsDelay(value);
            }
        }

        private int _Reverb;

        public int Reverb
        {
            get
            {
                return this.GetReverb();
            }
            set
            {
                this.SetReverb(value);
            }
        }

        private float _ReverbDelay;

        public float ReverbDelay
        {
            get
            {
                return this.GetReverbDelay();
            }
            set
            {
                this.SetReverbDelay(value);
            }
        }

        private float _Diffusion;

        public float Diffusion
        {
            get
            {
                return this.GetDiffusion();
            }
            set
            {
                this.SetDiffusion(value);
            }
        }

        private float _Density;

        public float Density
        {
            get
            {
                return this.GetDensity();
            }
            set
            {
                this.SetDensity(value);
            }
        }

        private float _HFReference;

        public float HFReference
        {
            get
            {
                return this.GetHFReference();
            }
            set
            {
                this.SetHFReference(value);
            }
        }

        private int _Quality;

        public int Quality
        {
            get
            {
                return this.GetQuality();
            }
            set
            {
                this.SetQuality(value);
            }
        }

        private DSI3DL2ReverbPreset _Preset;

        public DSI3DL2ReverbPreset Preset
        {
            get
            {
                return this.GetPreset();
			}
            set
			{
				this.SetPreset(value);
			}
        }

        /// <summary>
        /// Stays 0 until Init sets it, so reading PresetCount before Init gives 0.
        /// </summary>
        private uint _PresetCount;

        public uint PresetCount
        {
            get
            {
                return this._PresetCount;
            }
        }
        
        /// <summary>
        /// Inits BaseDMO and DS FX interfaces.
        /// </summary>
        public override void Init(AudioFormat format, int sampleRate, byte channels)
        {
            // InitDS below reads fSampleRate, fBits, fChannels and fFloat, so the base setup must
            // run before it.
            base.Init(format, sampleRate, channels);
            // init DMO
            InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_I3DL2REVERB);

            // init DS
            base.InitDS(this.fSampleRate, this.fBits, this.fChannels, this.fFloat);
            // cast interfaces
            this.fxInterface = this.pDMO as IDirectSoundFXI3DL2Reverb;
            // Fixed at 30, which matches the indexes 0 to 29 that GetPresetName knows.
            this._PresetCount = 30;
            // Values set before Init take priority and are pushed to the effect. Otherwise the
            // fields are filled from the effect so the getters do not report zeros. hasChanged is
            // not cleared here, so the first Process call pushes the values again.
            if (this.hasChanged)
            {
                this.ApplyParameters();
            }
            else if (this.fxInterface != null)
            {
                this.GetParameters();
            }
        }

        /// <summary>
        /// Maps a preset index to a display name. An index outside 0 to 29 matches no case and
        /// returns string.Empty; for example, 7 gives "Concert Hall" and 30 gives string.Empty.
        /// </summary>
        public string GetPresetName(int index)
        {
            string ret = string.Empty;
            switch (index)
            {
                case 0:
                    ret = "Alley";
                    break;
                case 1:
                    ret = "Arena";
                    break;
                case 2:
                    ret = "Auditorium";
                    break;
                case 3:
                    ret = "Bathroom";
                    break;
                case 4:
                    ret = "Carpeted Hallway";
                    break;
                case 5:
                    ret = "Cave";
                    break;
                case 6:
                    ret = "City";
                    break;
                case 7:
                    ret = "Concert Hall";
                    break;
                case 8:
                    ret = "Default";
                    break;
                case 9:
                    ret = "Forrest";
                    break;
                case 10:
                    ret = "Generic";
                    break;
                case 11:
                    ret = "Hallway";
                    break;
                case 12:
                    ret = "Hangar";
                    break;
                case 13:
                    ret = "Large Hall";
                    break;
                case 14:
                    ret = "Large Room";
                    break;
                case 15:
                    ret = "Living Room";
                    break;
                case 16:
                    ret = "Medium Hall";
                    break;
                case 17:
                    ret = "Medium Room";
                    break;
                case 18:
                    ret = "Mountains";
                    break;
                case 19:
                    ret = "Padded Cell";
                    break;
                case 20:
                    ret = "Parking Lot";
                    break;
                case 21:
                    ret = "Plane";
                    break;
                case 22:
                    ret = "Plate";
                    break;
                case 23:
                    ret = "Quarry";
                    break;
                case 24:
                    ret = "Room";
                    break;
                case 25:
                    ret = "Sewer Pipe";
                    break;
                case 26:
                    ret = "Small Room";
                    break;
                case 27:
                    ret = "Stone Corridor";
                    break;
                case 28:
                    ret = "Stone Room";
                    break;
                case 29:
                    ret = "Under Water";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Clamps the value to -10000 to 0, so 250 is stored as 0 and -12000 as -10000. The effect
        /// only sees the new value on the next Init or Process.
        /// </summary>
        private void SetRoom(int room)
        {
            int _room;
            if (room > 0)
            {
                _room = 0;
            }
            else if (room < -10000)
            {
                _room = -10000;
            }
            else
            {
                _room = room;
            }
            this._Room = _room;
            this.hasChanged = true;
        }

        private int GetRoom()
        {
            return this._Room;
        }

        /// <summary>
        /// Uses the same -10000 to 0 clamp as Room; for example, -15000 is stored as -10000.
        /// </summary>
        private void SetRoomHF(int roomHF)
        {
            int _roomHF;
            if (roomHF > 0)
            {
                _roomHF = 0;
            }
            else if (roomHF < -10000)
            {
                _roomHF = -10000;
            }
            else
            {
                _roomHF = roomHF;
            }
            this._RoomHF = _roomHF;
            this.hasChanged = true;
        }

        private int GetRoomHF()
        {
            return this._RoomHF;
        }

        /// <summary>
        /// Clamps the value to 0 to 10; for example, 12.5 is stored as 10 and -1 as 0.
        /// </summary>
        private void SetRoomRolloffFactor(float roomRolloffFactor)
        {
            float _roomRolloffFactor;
            if (roomRolloffFactor < 0f)
            {
                _roomRolloffFactor = 0f;
            }
            else if (roomRolloffFactor > 10f)
            {
                _roomRolloffFactor = 10f;
            }
            else
            {
                _roomRolloffFactor = roomRolloffFactor;
            }
            this._RoomRolloffFactor = _roomRolloffFactor;
            this.hasChanged = true;
        }

        private float GetRoomRolloffFactor()
        {
            return this._RoomRolloffFactor;
        }

        /// <summary>
        /// The lower bound is 0.1, not 0, so a request of 0 is stored as 0.1. Values above 20 are
        /// stored as 20.
        /// </summary>
        private void SetDecayTime(float decayTime)
        {
            float _decayTime;
            if (decayTime < 0.1f)
            {
                _decayTime = 0.1f;
            }
            else if (decayTime > 20f)
            {
                _decayTime = 20f;
            }
            else
            {
                _decayTime = decayTime;
            }
            this._DecayTime = _decayTime;
            this.hasChanged = true;
        }

        private float GetDecayTime()
        {
            return this._DecayTime;
        }

        /// <summary>
        /// Clamps the value to 0.1 to 2; for example, 3 is stored as 2 and 0 as 0.1.
        /// </summary>
        private void SetDecayHFRatio(float decayHFRatio)
        {
            float _decayHFRatio;
            if (decayHFRatio < 0.1f)
            {
                _decayHFRatio = 0.1f;
            }
            else if (decayHFRatio > 2f)
            {
                _decayHFRatio = 2f;
            }
            else
            {
                _decayHFRatio = decayHFRatio;
            }
            this._DecayHFRatio = _decayHFRatio;
            this.hasChanged = true;
        }

        private float GetDecayHFRatio()
        {
            return this._DecayHFRatio;
        }

        /// <summary>
        /// The range is uneven at -10000 to 1000, so 1500 is stored as 1000 while -10000 passes
        /// through unchanged.
        /// </summary>
        private void SetReflections(int reflections)
        {
            int _reflections;
            if (reflections < -10000)
            {
                _reflections = -10000;
            }
            else if (reflections > 1000)
            {
                _reflections = 1000;
            }
            else
            {
                _reflections = reflections;
            }
            this._Reflections = _reflections;
            this.hasChanged = true;
        }

        private int GetReflections()
        {
            return this._Reflections;
        }

        /// <summary>
        /// Clamps the value to 0 to 0.3; for example, 0.5 is stored as 0.3.
        /// </summary>
        private void SetReflectionsDelay(float reflectionsDelay)
        {
            float _reflectionsDelay;
            if (reflectionsDelay < 0f)
            {
                _reflectionsDelay = 0f;
            }
            else if (reflectionsDelay > 0.3f)
            {
                _reflectionsDelay = 0.3f;
            }
            else
            {
                _reflectionsDelay = reflectionsDelay;
            }
            this._ReflectionsDelay = _reflectionsDelay;
            this.hasChanged = true;
        }

        private float GetReflectionsDelay()
        {
            return this._ReflectionsDelay;
        }

        /// <summary>
        /// Clamps the value to -10000 to 2000; for example, 2500 is stored as 2000.
        /// </summary>
        private void SetReverb(int reverb)
        {
            int _reverb;
            if (reverb < -10000)
            {
                _reverb = -10000;
            }
            else if (reverb > 2000)
            {
                _reverb = 2000;
            }
            else
            {
                _reverb = reverb;
            }
            this._Reverb = _reverb;
            this.hasChanged = true;
        }

        private int GetReverb()
        {
            return this._Reverb;
        }

        /// <summary>
        /// The ceiling is 0.1, lower than the 0.3 allowed for ReflectionsDelay, so 0.25 is stored
        /// as 0.1.
        /// </summary>
        private void SetReverbDelay(float reverbDelay)
        {
            float _reverbDelay;
            if (reverbDelay < 0f)
            {
                _reverbDelay = 0f;
            }
            else if (reverbDelay > 0.1f)
            {
                _reverbDelay = 0.1f;
            }
            else
            {
                _reverbDelay = reverbDelay;
            }
            this._ReverbDelay = _reverbDelay;
            this.hasChanged = true;
        }

        private float GetReverbDelay()
        {
            return this._ReverbDelay;
        }

        /// <summary>
        /// Clamps the value to 0 to 100; for example, 150 is stored as 100.
        /// </summary>
        private void SetDiffusion(float diffusion)
        {
            float _diffusion;
            if (diffusion < 0f)
            {
                _diffusion = 0f;
            }
            else if (diffusion > 100f)
            {
                _diffusion = 100f;
            }
            else
            {
                _diffusion = diffusion;
            }
            this._Diffusion = _diffusion;
            this.hasChanged = true;
        }

        private float GetDiffusion()
        {
            return this._Diffusion;
        }

        /// <summary>
        /// Uses the same 0 to 100 clamp as Diffusion; for example, -5 is stored as 0.
        /// </summary>
        private void SetDensity(float density)
        {
            float _density;
            if (density < 0f)
            {
                _density = 0f;
            }
            else if (density > 100f)
            {
                _density = 100f;
            }
            else
            {
                _density = density;
            }
            this._Density = _density;
            this.hasChanged = true;
        }

        private float GetDensity()
        {
            return this._Density;
        }

        /// <summary>
        /// Clamps the value to 20 to 20000; for example, 5 is stored as 20 and 22050 as 20000.
        /// </summary>
        private void SetHFReference(float hfReference)
        {
            float _hfReference;
            if (hfReference < 20f)
            {
                _hfReference = 20f;
            }
            else if (hfReference > 20000f)
            {
                _hfReference = 20000f;
            }
            else
            {
                _hfReference = hfReference;
            }
            this._HFReference = _hfReference;
            this.hasChanged = true;
        }

        private float GetHFReference()
        {
            return this._HFReference;
        }

        /// <summary>
        /// Clamps the value to 0 to 3; for example, 7 is stored as 3 and -1 as 0.
        /// </summary>
        private void SetQuality(int quality)
        {
            int _quality;
            if (quality < 0)
            {
                _quality = 0;
            }
            else if (quality > 3)
            {
                _quality = 3;
            }
            else
            {
                _quality = quality;
            }
            this._Quality = _quality;
            this.hasChanged = true;
        }

        private int GetQuality()
        {
            return this._Quality;
		}

		/// <summary>
		/// There is no range check here; the enum is cast to int when it is sent.
		/// </summary>
		private void SetPreset(DSI3DL2ReverbPreset preset)
		{
			// The OR keeps a pending change set even if a later write restores the earlier value
			// before the next push. For example, going from A to B and back to A leaves
			// presetChanged true, so A is sent again and replaces the parameters.
			this.presetChanged |= preset != this._Preset;
			this._Preset = preset;
            this.hasChanged = true;
        }

        private DSI3DL2ReverbPreset GetPreset()
		{
            return this._Preset;
        }

        /// <summary>
        /// Overwrites every cached field straight from the effect without clamping, and leaves
        /// hasChanged and presetChanged untouched. Both Init and ApplyParameters rely on it to
        /// bring the fields back in line with the effect.
        /// </summary>
        private void GetParameters()
		{
			DSFXI3DL2Reverb data = default(DSFXI3DL2Reverb);
            int _preset;
            this.fxInterface.GetAllParameters(out data);
            this._Room = data.Room;
            this._RoomHF = data.RoomHF;
            this._RoomRolloffFactor = data.RoomRolloffFactor;
            this._DecayTime = data.DecayTime;
            this._DecayHFRatio = data.DecayHFRatio;
            this._Reflections = data.Reflections;
            this._ReflectionsDelay = data.ReflectionsDelay;
            this._Reverb = data.Reverb;
            this._ReverbDelay = data.ReverbDelay;
            this._Diffusion = data.Diffusion;
            this._Density = data.Density;
            this._HFReference = data.HFReference;
            // The preset comes back as an int and is cast to the enum without checking that it is
            // a defined member.
            this.fxInterface.GetPreset(out _preset);
            this._Preset = (DSI3DL2ReverbPreset)_preset;
            // Quality is written straight into its backing field through the out argument.
            this.fxInterface.GetQuality(out this._Quality);
		}

		/// <summary>
		/// The struct is first filled from the effect so any field not copied below keeps the
		/// effect's current value instead of a zeroed default. Parameters go in first, then a newly
		/// chosen preset, which replaces them, and quality; an unchanged preset is not sent again, so
		/// the parameters stay. Reading everything back at the end makes the cached fields, and so the
		/// property getters, show what the effect actually holds after all three writes.
		/// </summary>
		private void ApplyParameters()
		{
			DSFXI3DL2Reverb data = default(DSFXI3DL2Reverb);
            this.fxInterface.GetAllParameters(out data);
            data.DecayHFRatio = this._DecayHFRatio;
            data.DecayTime = this._DecayTime;
            data.Density = this._Density;
            data.Diffusion = this._Diffusion;
            data.HFReference = this._HFReference;
            data.Reflections = this._Reflections;
            data.ReflectionsDelay = this._ReflectionsDelay;
            data.Reverb = this._Reverb;
            data.ReverbDelay = this._ReverbDelay;
            data.Room = this._Room;
            data.RoomHF = this._RoomHF;
            data.RoomRolloffFactor = this._RoomRolloffFactor;
            // All twelve parameters are sent in one call, so every cached value is written whether
            // or not its property was touched since the last push.
            UnmanagedDS.SetParams(this.fxInterface, data);
            if (this.presetChanged)
            {
                this.fxInterface.SetPreset((int)this._Preset);
                // Cleared right after sending, so later pushes keep the current parameters until
                // Preset is given a different value.
                this.presetChanged = false;
            }

            // Unlike the preset, quality is sent on every push.
            this.fxInterface.SetQuality(this._Quality);
            this.GetParameters();
		}

		/// <summary>
		/// Processes the audio bufer.
		/// </summary>
		public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
		{
            // Changes made between buffers are applied here, before the buffer reaches the base
            // filter.
            if (this.hasChanged)
            {
                this.ApplyParameters();
            }
            // Cleared after the push so later buffers skip it until a setter runs again.
            this.hasChanged = false;
			return base.Process(buffer, bufferSize, currentTime);
		}
    }
}
