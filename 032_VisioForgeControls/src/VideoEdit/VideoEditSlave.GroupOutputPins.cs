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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void hrdlhyqEEk()
		{
			// Release and clear every held pin first; the loop below only fills empty slots, so
			// pins left here would stay and the new ones would never be taken.
			if (arp9LLYTwg != null)
			{
				Marshal.ReleaseComObject(arp9LLYTwg);
				arp9LLYTwg = null;
			}

			if (RlBJv5nsBO != null)
			{
				Marshal.ReleaseComObject(RlBJv5nsBO);
				RlBJv5nsBO = null;
			}

			if (ri9JBs2KT9 != null)
			{
				Marshal.ReleaseComObject(ri9JBs2KT9);
				ri9JBs2KT9 = null;
			}

			if (AsqJwWfNie != null)
			{
				Marshal.ReleaseComObject(AsqJwWfNie);
				AsqJwWfNie = null;
			}

			if (iMTJnDCCXX != null)
			{
				Marshal.ReleaseComObject(iMTJnDCCXX);
				iMTJnDCCXX = null;
			}

			if (gwtJyhbAdJ != null)
			{
				Marshal.ReleaseComObject(gwtJyhbAdJ);
				gwtJyhbAdJ = null;
			}

			if (N0NJo6Tn9o != null)
			{
				Marshal.ReleaseComObject(N0NJo6Tn9o);
				N0NJo6Tn9o = null;
			}

			if (t2BJtvFhkI != null)
			{
				Marshal.ReleaseComObject(t2BJtvFhkI);
				t2BJtvFhkI = null;
			}

			if (K38JiA4kjA != null)
			{
				Marshal.ReleaseComObject(K38JiA4kjA);
				K38JiA4kjA = null;
			}

			int nGroups;
			int hr = O5e99hda7r.GetGroupCount(out nGroups);
			// A failure is only logged; the loop still runs with whatever count was returned.
			if (hr != 0)
			{
				Cwrq9A2HZC.Error("GetGroupCount: Unable to get the group count.");
			}

			for (int i = 0; i < nGroups; i++)
			{
				IPin pIPin;
				hr = cAA9sQtEny.GetGroupOutputPin(i, out pIPin);
				if (hr != 0)
				{
					// Codes not listed go unlogged, but the group is still skipped.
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
						// S_FALSE is a success code, but it still means the group gives no pin.
						case 1:
							Cwrq9A2HZC.Error("GetGroupOutputPin: Group does not have an output pin.");
							break;
					}

					continue;
				}

				// A group that is neither video nor audio gets no slot.
				if (DSHelper.PinHaveThisType(pIPin, MediaType.Video))
				{
					if (arp9LLYTwg == null)
					{
						// Fetch the pin again into the field instead of keeping pIPin, because
						// pIPin is released at the end of this pass and the field must hold its
						// own reference.
						hr = cAA9sQtEny.GetGroupOutputPin(i, out arp9LLYTwg);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupVideoPins: Group does not have an output pin.");
						}
					}
				}
				else if (DSHelper.PinHaveThisType(pIPin, MediaType.Audio))
				{
					// Audio pins fill the first empty slot in group order; audio groups beyond the
					// eighth are ignored, as are video groups after the first.
					if (RlBJv5nsBO == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out RlBJv5nsBO);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 1.");
						}
					}
					else if (ri9JBs2KT9 == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out ri9JBs2KT9);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 2.");
						}
					}
					else if (AsqJwWfNie == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out AsqJwWfNie);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 3.");
						}
					}
					else if (iMTJnDCCXX == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out iMTJnDCCXX);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 4.");
						}
					}
					else if (gwtJyhbAdJ == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out gwtJyhbAdJ);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 5.");
						}
					}
					else if (N0NJo6Tn9o == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out N0NJo6Tn9o);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 6.");
						}
					}
					else if (t2BJtvFhkI == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out t2BJtvFhkI);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 7.");
						}
					}
					else if (K38JiA4kjA == null)
					{
						hr = cAA9sQtEny.GetGroupOutputPin(i, out K38JiA4kjA);
						if (hr != 0)
						{
							Cwrq9A2HZC.Error("SetupAudioPins: Unable to get audio output pin 8.");
						}
					}
				}

				if (pIPin != null)
				{
					Marshal.ReleaseComObject(pIPin);
				}
			}
		}

		#endregion
	}
}
