/*
 * Collects the output pins of the render engine's groups into the slave's pin fields.
 * GetGroupOutputPins first releases and clears any video and audio pins held from an earlier call.
 * It then asks desTimeline for the group count and queries desRenderEngine for each group's output
 * pin. The first group whose pin has video type fills videoChainEndPin, and audio groups fill
 * audioOutPin0 through audioOutPin7 in group order. desTimeline and desRenderEngine must be set
 * before the call.
 */
using System;
using System.Runtime.InteropServices;

using DirectShowLib;

using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
	/// <summary>
	/// Represents the VideoEdit slave. Use this slave to create custom DirectShow graph.
	/// </summary>
	public sealed partial class VideoEditSlave: IDisposable
	{
		#region Funcs

		/// <summary>
		/// Rebuilds the pin fields from scratch on each call. Pins for groups beyond the first
		/// video group and the first eight audio groups are not kept.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void GetGroupOutputPins()
		{
			// Releasing before clearing drops the runtime wrapper's reference, so a repeat call
			// does not keep pins from the previous render alive. The same pattern follows for each
			// audio slot.
			if (videoChainEndPin != null)
			{
				Marshal.ReleaseComObject(videoChainEndPin);
				videoChainEndPin = null;
			}

			if (audioOutPin0 != null)
			{
				Marshal.ReleaseComObject(audioOutPin0);
				audioOutPin0 = null;
			}

			if (audioOutPin1 != null)
			{
				Marshal.ReleaseComObject(audioOutPin1);
				audioOutPin1 = null;
			}

			if (audioOutPin2 != null)
			{
				Marshal.ReleaseComObject(audioOutPin2);
				audioOutPin2 = null;
			}

			if (audioOutPin3 != null)
			{
				Marshal.ReleaseComObject(audioOutPin3);
				audioOutPin3 = null;
			}

			if (audioOutPin4 != null)
			{
				Marshal.ReleaseComObject(audioOutPin4);
				audioOutPin4 = null;
			}

			if (audioOutPin5 != null)
			{
				Marshal.ReleaseComObject(audioOutPin5);
				audioOutPin5 = null;
			}

			if (audioOutPin6 != null)
			{
				Marshal.ReleaseComObject(audioOutPin6);
				audioOutPin6 = null;
			}

			if (audioOutPin7 != null)
			{
				Marshal.ReleaseComObject(audioOutPin7);
				audioOutPin7 = null;
			}

			int nGroups;
			// A nonzero result is reported but does not stop the method, and the loop still runs
			// on whatever nGroups holds.
			int hr = desTimeline.GetGroupCount(out nGroups);
			if (hr != 0)
			{
				Cwrq9A2HZC.Error("GetGroupCount: Unable to get the group count.");
			}

			for (int i = 0; i < nGroups; i++)
			{
				IPin pIPin;
				hr = desRenderEngine.GetGroupOutputPin(i, out pIPin);
				if (hr != 0)
				{
					// Known failure codes are turned into messages, and any other nonzero code
					// reports nothing. In every failure case the group is skipped.
					switch (hr)
					{
						case -2147483645:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Invalid argument.");
							break;
						case -2147467261:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Invalid pointer.");
							break;
						case -2147418113:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Unexpected error.");
							break;
						case -2147220479:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Operation failed because project was not rendered successfully.");
							break;
						case -2147220478:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Render engine failed to initialize.");
							break;
						case 1:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Group does not have an output pin.");
							break;
					}

					continue;
				}

				// pIPin is used only to test the media type. The pin to keep is fetched again so
				// the field gets its own reference, which survives the release of pIPin at the end
				// of the loop.
				if (DSHelper.PinHaveThisType(pIPin, MediaType.Video))
				{
					// Only the first video group is kept, and later video groups are checked and
					// then released.
					if (videoChainEndPin == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out videoChainEndPin);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupVideoPins: Group does not have an output pin.");
						}
					}
				}
				else if (DSHelper.PinHaveThisType(pIPin, MediaType.Audio))
				{
					// Audio slots fill in order, taking the first empty one. For example, groups
					// video, audio, audio give videoChainEndPin from group 0, audioOutPin0 from
					// group 1 and audioOutPin1 from group 2. A ninth audio group finds no empty
					// slot and is dropped.
					if (audioOutPin0 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin0);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 1.");
						}
					}
					else if (audioOutPin1 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin1);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 2.");
						}
					}
					else if (audioOutPin2 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin2);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 3.");
						}
					}
					else if (audioOutPin3 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin3);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 4.");
						}
					}
					else if (audioOutPin4 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin4);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 5.");
						}
					}
					else if (audioOutPin5 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin5);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 6.");
						}
					}
					else if (audioOutPin6 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin6);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 7.");
						}
					}
					else if (audioOutPin7 == null)
					{
						hr = desRenderEngine.GetGroupOutputPin(i, out audioOutPin7);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 8.");
						}
					}
				}

				// Releases the probe reference on each iteration, while the stored fields hold
				// their own references.
				if (pIPin != null)
				{
					Marshal.ReleaseComObject(pIPin);
				}
			}
		}

		#endregion
	}
}
