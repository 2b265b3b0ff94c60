/*
 * Connects the add-in's ribbon to PowerPoint. Startup creates a capture control, fills in the
 * shared PPLIB library object with product and licensing details, and checks the PowerPoint major
 * version and the license. It then fills the ribbon's device lists and sets which controls are
 * enabled. Ribbon actions take the first selected shape, or its first selected child inside a
 * group, and wrap it with the presentation in a VPShape. They read or write the shape's capture,
 * chroma key and overlay settings through that wrapper, and most then call SetControls to resync
 * the ribbon. Slide show events are passed to a VPSlideShow kept in ss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using System.Runtime.CompilerServices;
using Microsoft.Office.Tools.Ribbon;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace VP16
{
	/// <summary>
	/// One instance holds the capture control used to list devices and the slide show handler for
	/// the current show. CustomizeRibbon sets this instance as the ribbon's EventHandler. Most
	/// public and internal methods catch their own exceptions and either ignore them or show them
	/// in a message box, so nothing thrown here reaches PowerPoint.
	/// </summary>
	public class VideoPointFrameWork
	{
		
		/// <summary>
		/// Created in Startup before CustomizeRibbon, because PopulateVideoInputDevices,
		/// PopulateAudioInputDevices and the format, line and frame rate fillers read its device
		/// lists. In the shown code it is used only for those lists; ButtonTestVP captures through
		/// the test form's own control. If creation fails, it stays null and device population
		/// throws inside CustomizeRibbon, which shows that error in a message box.
		/// </summary>
		internal VisioForge.Controls.UI.WinForms.VideoCapture vc;
		
		/// <summary>
		/// Handler for the show in progress. It is null until a gated SlideShowBegin creates it,
		/// and SlideShowEnd and SlideShowNextSlide do nothing while it is null. Each SlideShowBegin
		/// replaces it with a new instance.
		/// </summary>
		internal VPSlideShow ss;

		public VideoPointFrameWork()
		{
		}
		
		
		
		/// <summary>
		/// The order of steps matters. The capture control and PPLIB must exist before
		/// CustomizeRibbon and SetControls, because device population reads vc and SetControls
		/// reads PPLIB.Licensing. Most inner steps swallow their own errors so that startup
		/// continues; only an error outside those blocks reaches the final message box and skips
		/// the remaining steps.
		/// </summary>
		internal void Startup()
		{
			try
			{
				modFunctions.LogMessageToFile("Starting " + modVersionSpecific._ProgramName);

				try
				{
					// A failure is shown to the user, but startup goes on with vc left null.
					vc = new VisioForge.Controls.UI.WinForms.VideoCapture();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception e = ex;
					Interaction.MsgBox("Cannot create capture control: " + e.Message, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
					ProjectData.ClearProjectError();
				}

				//upgrade user settings
				try
				{
					// Upgrade copies user settings saved under an earlier application version into
					// the current version's store, and Save writes them out. Any failure is
					// ignored, so startup continues with whatever settings loaded.
					My.MySettingsProperty.Settings.Upgrade();
					My.MySettingsProperty.Settings.Save();
				}
				catch (Exception ex2)
				{
					ProjectData.SetProjectError(ex2);
					Exception e = ex2;
					ProjectData.ClearProjectError();
				}

				// set library info
				modVersionSpecific.PPLIB = new PresentationPoint.Library.Application();
				// This local is only an alias for the shared instance. Setting it to null later
				// drops the alias, while modVersionSpecific.PPLIB keeps the object for the rest of
				// the session.
				PresentationPoint.Library.Application PPLIB = modVersionSpecific.PPLIB;
				PPLIB.Company = modVersionSpecific._ProgramCompany;
				PPLIB.ProgramName = modVersionSpecific._ProgramName;
				PPLIB.Version = My.MyProject.Application.Info.Version.ToString();
				PPLIB.Logging.LogDeleteThreshold = 15;

				PPLIB.OEMProductLongName = modVersionSpecific._ProgramName;
				PPLIB.OEMProductName = modVersionSpecific._ProgramGroupName;

				// logo
				string aboutImagefilename = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "About.png");
				// CodeBase is a file URI, so it is turned into a local path before taking its
				// directory. The about image is set only when About.png exists next to the add-in
				// assembly; otherwise the library keeps its default.
				if (File.Exists(aboutImagefilename))
				{
					PPLIB.OEMAboutImage = aboutImagefilename;
				}

				// set licensing info
				if ((modVersionSpecific.PPLIB != null) && (modVersionSpecific.PPLIB.Licensing != null))
				{
					PresentationPoint.Library.Licensing licensing = modVersionSpecific.PPLIB.Licensing;
					licensing.password = "LICENSING_PASSWORD_PLACEHOLDER";
					// With an empty product code the library's ProductCode is left as is. Later,
					// Startup skips the license messages entirely and LicenseOK returns false,
					// which blocks every gated action.
					if (Operators.CompareString(modVersionSpecific._ProductCode, "", false) != 0)
					{
						licensing.ProductCode = modVersionSpecific._ProductCode;
					}
					licensing.ProductName = modVersionSpecific.PPLIB.ProgramName;
					licensing.ProductVersion = My.MyProject.Application.Info.Version.ToString();
					licensing.Language = modVersionSpecific._Language;
				}

				// write debug info
				try
				{
					// Log writes here and below hold a lock on the shared PPLIB.Logging object, so
					// they do not interleave with other writers that lock on the same object. Any
					// failure, including a failure to read the application data path, is ignored.
					lock (modVersionSpecific.PPLIB.Logging)
					{
						modFunctions.LogMessageToFile("Starting " + modVersionSpecific._ProgramName);
						modFunctions.LogMessageToFile("Current application data location: " + My.MyProject.Computer.FileSystem.SpecialDirectories.CurrentUserApplicationData.ToString());
					}
				}
				catch (Exception ex3)
				{
					ProjectData.SetProjectError(ex3);
					Exception ex = ex3;
					ProjectData.ClearProjectError();
				}
				try
				{
					// Application.Version is a string such as "16.0". PowerPointVersionOK compares
					// only the part before the first dot.
					modFunctions.LogMessageToFile("Microsoft PowerPoint version: " + Globals.ThisAddIn.Application.Version.ToString());
					// With an unsupported version the user is told once here and the license check
					// is skipped. SetControls later leaves only About enabled in that case.
					if (!PowerPointVersionOK())
					{
						string msg = "This version of " + modVersionSpecific._ProgramGroupName + " does not support your version of Microsoft PowerPoint. Check your installation. ";
						modFunctions.LogMessageToFile(msg);
						Interaction.MsgBox(msg, MsgBoxStyle.Critical, modVersionSpecific._ProgramName);
					}
					else
					{
						// check license
						PresentationPoint.Library.Licensing licensing = modVersionSpecific.PPLIB.Licensing;
						// The outcome is one of three. If licensed, "Licensed" is logged; if in
						// demo, "Demo mode" is logged. If neither, the message goes to the
						// application log, the log file and a message box, each in its own try so
						// that one failure does not stop the others.
						if (Operators.CompareString(modVersionSpecific._ProductCode, "", false) != 0)
						{
							if (!licensing.IsLicensed())
							{
								if (!licensing.IsDemo())
								{
									try
									{
										string msg = "License problem or period expired.";
										try
										{
											My.MyProject.Application.Log.WriteEntry(msg);

										}
										catch (Exception ex) {}

										try
										{
											lock (modVersionSpecific.PPLIB.Logging)
											{
												modFunctions.LogMessageToFile(msg);
											}
										}
										catch (Exception ex) {}
										Interaction.MsgBox(msg, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
									}
									catch (Exception ex) {}
								}
								else
								{
									lock (modVersionSpecific.PPLIB.Logging)
									{
										modFunctions.LogMessageToFile("Demo mode");
									}
								}
							}
							else
							{
								lock (modVersionSpecific.PPLIB.Logging)
								{
									modFunctions.LogMessageToFile("Licensed");
								}
							}
						}
					}
				}
				catch (Exception ex4)
				{
					ProjectData.SetProjectError(ex4);
					Exception ex = ex4;
					ProjectData.ClearProjectError();
				}
				// get rid of object
				PPLIB = null;

				// customize
				CustomizeRibbon();
				// CustomizeRibbon fills the device dropdowns first, so SetControls can match a
				// selected shape's stored device, format and line names against their items.
				SetControls();

				// This lock reads modVersionSpecific.PPLIB, not the local alias that was set to
				// null above.
				lock (modVersionSpecific.PPLIB.Logging)
				{
					modFunctions.LogMessageToFile("Startup finished");
				}
			}
			catch (Exception ex5)
			{
				ProjectData.SetProjectError(ex5);
				Exception e = ex5;
				Interaction.MsgBox(e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Only logs the close. A failure, for example when Logging cannot be read, is shown in a
		/// message box instead of being thrown.
		/// </summary>
		internal void Shutdown()
		{
			try
			{
				// application close
				lock (modVersionSpecific.PPLIB.Logging)
				{
					modFunctions.LogMessageToFile("VideoPoint shutdown");
				}
				
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox(e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Recomputes the Enabled state of every ribbon control from the PowerPoint version, the
		/// license and the current selection. It also copies the selected shape's stored settings
		/// into the dropdowns. All shape-related controls are switched off first, so each early
		/// return leaves them off. Most other actions here call it afterwards to keep the ribbon in
		/// step with the document.
		/// </summary>
		private void SetControls()
		{
			PowerPoint.Shape ppsh = null;
			
			try
			{
				PowerPoint.Presentation ppPres = null;
				PowerPoint.Selection ppSel = null;

				VPRibbon r = Globals.Ribbons.VPRibbon;

				r.ButtonInsertVP.Enabled = false;
				r.ButtonRemoveVP.Enabled = false;
				r.ButtonTestVP.Enabled = false;
				r.DropDownSource.Enabled = false;
				r.DropDownVideoInputDeviceDeviceName.Enabled = false;
				r.DropDownInputFormat.Enabled = false;
				r.DropDownFrameRate.Enabled = false;
				r.ButtonChromaKey.Enabled = false;
				r.DropDownAudioInputDeviceInputDevice.Enabled = false;
				r.DropDownAudioInputLine.Enabled = false;
				r.DropDownAudioInputFormat.Enabled = false;
				r.EditBoxIPCameraURL.Enabled = false;
				r.ButtonTextOverlay.Enabled = false;
				r.ButtonPictureOverlay.Enabled = false;
				
				// check Powerpoint version
				if (!PowerPointVersionOK())
				{
					// With an unsupported PowerPoint version, only About stays usable and the
					// method stops before touching the presentation.
					r.ButtonDPSettings.Enabled = false;
					r.ButtonMiscAbout.Enabled = true;
					r.ButtonMiscCheckForUpdates.Enabled = false;
					r.ButtonMiscHelp.Enabled = false;
					r.ButtonMiscWebsite.Enabled = false;
					return;
				}
				
				// get presentation
				try
				{
					// Any COM failure while getting the presentation or selection is swallowed and
					// leaves ppPres and ppSel null. That leads to the no-selection branch near the
					// end.
					if ((Globals.ThisAddIn.Application.Presentations.Count > 0) && (Globals.ThisAddIn.Application.ActivePresentation != null))
					{
						ppPres = Globals.ThisAddIn.Application.ActivePresentation;
						if ((Globals.ThisAddIn.Application.ActiveWindow != null) && (Globals.ThisAddIn.Application.ActiveWindow.Selection != null))
						{
							ppSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;
						}
					}
				}
				catch (Exception ex) {}
				
				VPRibbon ribbon = Globals.Ribbons.VPRibbon;
				VPShape shape;

				// check for license
				PresentationPoint.Library.Licensing licensing = modVersionSpecific.PPLIB.Licensing;
				// Neither licensed nor in demo: settings and the misc buttons are enabled, but
				// every shape control, Insert included, stays disabled.
				if (!licensing.IsDemo() && !licensing.IsLicensed())
				{
					r.ButtonDPSettings.Enabled = true;
					r.ButtonMiscAbout.Enabled = true;
					r.ButtonMiscCheckForUpdates.Enabled = true;
					r.ButtonMiscHelp.Enabled = true;
					r.ButtonMiscWebsite.Enabled = true;

					return;
				}


				r.ButtonDPSettings.Enabled = true;
				r.ButtonMiscAbout.Enabled = true;
				r.ButtonMiscCheckForUpdates.Enabled = true;
				r.ButtonMiscHelp.Enabled = true;
				r.ButtonMiscWebsite.Enabled = true;

				// Source index meaning, used throughout: 0 is no source, 1 is a direct video
				// input, 2 is an IP camera. Index 1 enables the device, format, frame rate, chroma
				// key and audio controls, index 2 enables the URL box, and both 1 and 2 enable the
				// two overlay buttons.
				if (ppSel != null)
				{
					if (ppSel.Type == PowerPoint.PpSelectionType.ppSelectionShapes)
					{
						try
						{
							// ShapeRange is 1-based, and only the first selected shape is used. A
							// failed lookup, or a selection that is neither shapes nor text,
							// leaves ppsh null, and then only Insert is enabled.
							ppsh = ppSel.ShapeRange[1];
						}
						catch (Exception ex) {}
					}
					else if (ppSel.Type == PowerPoint.PpSelectionType.ppSelectionText) // textbox, title, subtitle
					{
						try
						{
							ppsh = ppSel.ShapeRange[1];
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							Exception ex4 = ex;
							ProjectData.ClearProjectError();
						}
					}

					if (ppsh != null)
					{
						// When a group is selected and the selection reaches into it, the first
						// selected child is used instead of the whole group, the same rule the
						// action methods apply.
						if ((ppsh.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && ppSel.HasChildShapeRange)
						{
							// get ungrouped shape
							ppsh = ppSel.ChildShapeRange[1];
						}

						r.ButtonInsertVP.Enabled = true;

						r.ButtonRemoveVP.Enabled = false;
						r.ButtonTestVP.Enabled = false;
						r.DropDownSource.Enabled = false;
						// These read the dropdown's current index, which still holds the previous
						// selection's source until the switch below loads this shape's source.
						r.DropDownVideoInputDeviceDeviceName.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.DropDownInputFormat.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.DropDownFrameRate.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.ButtonChromaKey.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.DropDownAudioInputDeviceInputDevice.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.DropDownAudioInputLine.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.DropDownAudioInputFormat.Enabled = r.DropDownSource.SelectedItemIndex == 1;
						r.EditBoxIPCameraURL.Enabled = r.DropDownSource.SelectedItemIndex == 2;
						r.ButtonTextOverlay.Enabled = ((r.DropDownSource.SelectedItemIndex == 1) | (r.DropDownSource.SelectedItemIndex == 2));
						r.ButtonPictureOverlay.Enabled = ((r.DropDownSource.SelectedItemIndex == 1) | (r.DropDownSource.SelectedItemIndex == 2));
						
						// The wrapper gives access to the shape's stored settings. Its Enabled()
						// result decides whether Remove, Test and the source dropdown become
						// usable for this shape.
						shape = new VPShape(ppPres, ppsh);

						if (shape != null)
						{
							r.ButtonRemoveVP.Enabled = shape.Enabled();
							r.ButtonTestVP.Enabled = shape.Enabled();
							r.DropDownSource.Enabled = shape.Enabled();

							// populate dropdown
							VPRibbon rbb = Globals.Ribbons.VPRibbon;

							// Maps the stored source to its dropdown index. Any other value leaves
							// the index as it was.
							switch (shape.Source)
							{
								case VPShape.enumSourceSelection.Nothing:
									rbb.DropDownSource.SelectedItemIndex = 0;
									break;
								case VPShape.enumSourceSelection.DirectVideoInput:
									rbb.DropDownSource.SelectedItemIndex = 1;
									break;
								case VPShape.enumSourceSelection.IPCamera:
									rbb.DropDownSource.SelectedItemIndex = 2;
									break;
							}

							// Each stored value is matched to an item by an exact, case-sensitive
							// label comparison, and the first match is selected. A null value or
							// no match keeps the dropdown's current selection.
							string s = shape.VideoInputDevice;
							if (s != null)
							{
								for (int i = 0; i <= rbb.DropDownVideoInputDeviceDeviceName.Items.Count - 1; i++)
								{
									if (Operators.CompareString(s, rbb.DropDownVideoInputDeviceDeviceName.Items[i].Label, false) == 0)
									{
										rbb.DropDownVideoInputDeviceDeviceName.SelectedItemIndex = i;
										break;
									}
								}
							}

							s = shape.VideoInputFormat;
							if (s != null)
							{
								for (int i = 0; i <= rbb.DropDownInputFormat.Items.Count - 1; i++)
								{
									if (Operators.CompareString(s, rbb.DropDownInputFormat.Items[i].Label, false) == 0)
									{
										rbb.DropDownInputFormat.SelectedItemIndex = i;
										break;
									}
								}
							}

							double d = shape.VideoInputFrameRate;
							if (d != -1)
							{
								for (int i = 0; i <= rbb.DropDownFrameRate.Items.Count - 1; i++)
								{
									if (Convert.ToDouble(rbb.DropDownFrameRate.Items[i].Label) == d)
									{
										rbb.DropDownFrameRate.SelectedItemIndex = i;
										break;
									}
								}
							}


							// audio
							s = shape.AudioInputDevice;
							if (s != null)
							{
								for (int i = 0; i <= rbb.DropDownAudioInputDeviceInputDevice.Items.Count - 1; i++)
								{
									if (Operators.CompareString(s, rbb.DropDownAudioInputDeviceInputDevice.Items[i].Label, false) == 0)
									{
										rbb.DropDownAudioInputDeviceInputDevice.SelectedItemIndex = i;
										break;
                                    }
								}
							}

							s = shape.AudioInputLine;
							if (s != null)
							{
								for (int i = 0; i <= rbb.DropDownAudioInputLine.Items.Count - 1; i++)
								{
									if (Operators.CompareString(s, rbb.DropDownAudioInputLine.Items[i].Label, false) == 0)
									{
										rbb.DropDownAudioInputLine.SelectedItemIndex = i;
										break;
									}
								}
							}

							s = shape.AudioInputformat;
							if (s != null)
							{
								for (int i = 0; i <= rbb.DropDownAudioInputFormat.Items.Count - 1; i++)
								{
									if (Operators.CompareString(s, rbb.DropDownAudioInputFormat.Items[i].Label, false) == 0)
									{
										rbb.DropDownAudioInputFormat.SelectedItemIndex = i;
										break;
									}
								}
							}

							rbb.EditBoxIPCameraURL.Text = shape.IPCameraURL;
						}

						// Evaluated again because the switch above may have changed the source
						// index; for example, a shape stored as IPCamera now enables the URL box.
						r.EditBoxIPCameraURL.Enabled = r.DropDownSource.SelectedItemIndex == 2;
						r.ButtonTextOverlay.Enabled = ((r.DropDownSource.SelectedItemIndex == 1) | (r.DropDownSource.SelectedItemIndex == 2));
						r.ButtonPictureOverlay.Enabled = ((r.DropDownSource.SelectedItemIndex == 1) | (r.DropDownSource.SelectedItemIndex == 2));
					}
					else
					{
						// A selection without a usable shape allows only inserting a new
						// placeholder.
						r.ButtonInsertVP.Enabled = true;
					}
				}
				else
				{
					// No presentation, no window or no selection: Insert and About are on, and
					// settings, update check, help and website are off.
					VPRibbon rbb = Globals.Ribbons.VPRibbon;
					rbb.ButtonInsertVP.Enabled = true;

					rbb.ButtonRemoveVP.Enabled = false;
					rbb.ButtonTestVP.Enabled = false;
					rbb.DropDownSource.Enabled = false;
					rbb.DropDownVideoInputDeviceDeviceName.Enabled = false;
					rbb.DropDownInputFormat.Enabled = false;
					rbb.DropDownFrameRate.Enabled = false;
					rbb.ButtonChromaKey.Enabled = false;
					rbb.DropDownAudioInputDeviceInputDevice.Enabled = false;
					rbb.DropDownAudioInputLine.Enabled = false;
					rbb.DropDownAudioInputFormat.Enabled = false;
					rbb.EditBoxIPCameraURL.Enabled = false;
					rbb.ButtonTextOverlay.Enabled = false;
					rbb.ButtonPictureOverlay.Enabled = false;

					rbb.ButtonDPSettings.Enabled = false;
					rbb.ButtonMiscAbout.Enabled = true;
					rbb.ButtonMiscCheckForUpdates.Enabled = false;
					rbb.ButtonMiscHelp.Enabled = false;
					rbb.ButtonMiscWebsite.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex5 = ex;
				Interaction.MsgBox(ex5.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Rebuilds the format and frame rate lists for the video device now selected in the
		/// ribbon. Errors, such as a null SelectedItem or a name not in the device list, are
		/// swallowed and the lists keep what the fillers reached.
		/// </summary>
		internal void RefreshCameras()
		{
			try
			{
				// populate resolutions
				PopulateVideoInputFormats(Globals.Ribbons.VPRibbon.DropDownVideoInputDeviceDeviceName.SelectedItem.Label);

				// populate framerates
				PopulateVideoFrameRanges(Globals.Ribbons.VPRibbon.DropDownVideoInputDeviceDeviceName.SelectedItem.Label);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Rebuilds the audio format and line lists for the selected audio device, with the same
		/// swallowed errors as RefreshCameras.
		/// </summary>
		internal void RefreshAudios()
		{
			try
			{
				PopulateAudioInputFormats(Globals.Ribbons.VPRibbon.DropDownAudioInputDeviceInputDevice.SelectedItem.Label);
				PopulateAudioInputLines(Globals.Ribbons.VPRibbon.DropDownAudioInputDeviceInputDevice.SelectedItem.Label);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Copies the ribbon's current values onto the selected shape, or its selected child in a
		/// group, through VPShape, then resyncs the ribbon. A dropdown with no selected item leaves
		/// that stored value unchanged, while the camera URL is written whenever a shape is
		/// reached.
		/// </summary>
		internal void WriteTags()
		{
			try
			{
				if (PowerPointVersionOK())
				{
					PowerPoint.Presentation ppPres = null;
					PowerPoint.Selection ppSel = null;
					PowerPoint.Shape ppsh = null;

					// get presentation
					if ((Globals.ThisAddIn.Application.Presentations.Count > 0) && (Globals.ThisAddIn.Application.ActivePresentation != null))
					{
						ppPres = Globals.ThisAddIn.Application.ActivePresentation;
						if ((Globals.ThisAddIn.Application.ActiveWindow != null) && (Globals.ThisAddIn.Application.ActiveWindow.Selection != null))
						{
							ppSel = Globals.ThisAddIn.Application.ActiveWindow.Selection;

							if ((ppSel != null) && (ppSel != null))
							{
								if (ppSel.Type == PowerPoint.PpSelectionType.ppSelectionShapes)
								{
									ppsh = ppSel.ShapeRange[1];
								}
								else if (ppSel.Type == PowerPoint.PpSelectionType.ppSelectionText) // textbox, title, subtitle
								{
									ppsh = ppSel.ShapeRange[1];
								}

								if (ppsh != null)
								{
									if ((ppsh.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && ppSel.HasChildShapeRange)
									{
										// get ungrouped shape
										ppsh = ppSel.ChildShapeRange[1];
									}

									if (ppsh != null)
									{
										VPShape shape = new VPShape(ppPres, ppsh);
										if (shape != null)
										{
											VPRibbon r = Globals.Ribbons.VPRibbon;
											
											// The cast relies on the dropdown order matching the
											// enum's numeric values. SetControls maps Nothing to
											// 0, DirectVideoInput to 1 and IPCamera to 2 for the
											// reverse direction, so adding or reordering items
											// must keep both in step.
											shape.Source = (VPShape.enumSourceSelection) r.DropDownSource.SelectedItemIndex;
											if (r.DropDownVideoInputDeviceDeviceName.SelectedItem != null)
											{
												shape.VideoInputDevice = r.DropDownVideoInputDeviceDeviceName.SelectedItem.Label;
											}
											if (r.DropDownInputFormat.SelectedItem != null)
											{
												shape.VideoInputFormat = r.DropDownInputFormat.SelectedItem.Label;
											}
											if (r.DropDownFrameRate.SelectedItem != null)
											{
												// The labels come from PopulateVideoFrameRanges, so
												// they parse back to the same rate that SetControls
												// later compares against.
												shape.VideoInputFrameRate = Conversions.ToDouble(r.DropDownFrameRate.SelectedItem.Label);
											}

											// audio
											if (r.DropDownAudioInputDeviceInputDevice.SelectedItem != null)
											{
												shape.AudioInputDevice = r.DropDownAudioInputDeviceInputDevice.SelectedItem.Label;
											}
											if (r.DropDownAudioInputLine.SelectedItem != null)
											{
												shape.AudioInputLine = r.DropDownAudioInputLine.SelectedItem.Label;
											}
											if (r.DropDownAudioInputFormat.SelectedItem != null)
											{
												shape.AudioInputformat = r.DropDownAudioInputFormat.SelectedItem.Label;
											}

											shape.IPCameraURL = r.EditBoxIPCameraURL.Text;
										}
									}
								}
							}
						}
					}
				}

				// Runs even when the version check fails, so the ribbon is refreshed after every
				// write attempt.
				SetControls();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox("Error while writing info: " + e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Edits the slide show monitor setting, which is stored as a tag on the active
		/// presentation and not on a shape. The form is filled from the tag only when the tag
		/// exists. The tag is replaced only when the user clicks OK. With no presentation open,
		/// nothing happens.
		/// </summary>
		internal void Settings()
		{
			try
			{
				frmSettings frmSet = new frmSettings();
				if ((Globals.ThisAddIn.Application.Presentations.Count > 0) && (Globals.ThisAddIn.Application.ActivePresentation != null))
				{
					PowerPoint.Presentation ppPres = Globals.ThisAddIn.Application.ActivePresentation;

					if (TagExists(ref ppPres, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR"))
					{
						frmSet.SlideShowMonitor = Conversions.ToString(ReadTag(ref ppPres, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR"));
					}

					if (frmSet.ShowDialog() == DialogResult.OK)
					{
						WriteTag(ref ppPres, "PRESENTATIONPOINT VIDEOPOINT SLIDESHOWMONITOR", frmSet.SlideShowMonitor);
                    }
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox(e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		internal void ButtonChromaKey()
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{

					// The edited shape is chosen by the same rule as in SetControls: the first
					// selected shape, or its first selected child when a group is selected. The
					// chroma key flag and picture go into the dialog and are written back only on
					// OK.
					PowerPoint.Shape shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ShapeRange[1];

					if ((shTemp.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && Globals.ThisAddIn.Application.ActiveWindow.Selection.HasChildShapeRange)
					{
						// get ungrouped shape
						shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ChildShapeRange[1];
					}

					if (shTemp != null)
					{
						VPShape shape = new VPShape(Globals.ThisAddIn.Application.ActivePresentation, shTemp);
						if (shape != null)
						{
							// load chroma key
							frmChromaKey frmck = new frmChromaKey();
							frmck.UseChromaKey = shape.UseChromaKey;
							frmck.ChromaKeyPicture = shape.ChromaKeyPicture;
							if (frmck.ShowDialog() == DialogResult.OK)
							{
								// save chroma key
								shape.UseChromaKey = frmck.UseChromaKey;
                                shape.ChromaKeyPicture = frmck.ChromaKeyPicture;
                            }
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox(e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Returns the value of the first tag whose name equals the upper-cased TagName, or null
		/// when none matches. A COM busy error, whose message contains RPC_E_SERVERCALL_RETRYLATER,
		/// restarts the whole scan at once. Any other error returns null.
		/// </summary>
		private object ReadTag(ref PowerPoint.Presentation pres, string TagName)
		{
			while (true)
			{
				try
				{
					int cnt = pres.Tags.Count;
					// Tags is 1-based, so the loop runs from 1 to Count inclusive.
					for (int i = 1; i <= cnt; i++)
					{
						string n = pres.Tags.Name(i);
						string v = pres.Tags.Value(i);
						// The comparison is case-sensitive against TagName upper-cased, so a
						// caller may pass the name in any case, but only a stored upper-case name
						// will match.
						if (Operators.CompareString(n, TagName.ToUpper(), false) == 0)
						{
							return v;
						}
					}

					return null;
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception e = ex;
					if (!e.Message.Contains("RPC_E_SERVERCALL_RETRYLATER"))
					{
						ProjectData.ClearProjectError();
						return null;
					}
					ProjectData.ClearProjectError();
				}
			}
		}

		/// <summary>
		/// Uses the same name matching as ReadTag but has no retry or catch, so COM errors reach
		/// the caller; Settings and WriteTag pass them on to Settings' message box.
		/// </summary>
		private bool TagExists(ref PowerPoint.Presentation pres, string TagName)
		{
			int cnt = pres.Tags.Count;
			for (int i = 1; i <= cnt; i++)
			{
				string n = pres.Tags.Name(i);
				pres.Tags.Value(i);
				if (Operators.CompareString(n, TagName.ToUpper(), false) == 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Replaces any existing tag of that name by deleting it first and then adding the new
		/// value.
		/// </summary>
		private void WriteTag(ref PowerPoint.Presentation pres, string TagName, string TagValue)
		{
			// remove tag
			if (TagExists(ref pres, TagName))
			{
				pres.Tags.Delete(TagName);
			}

			// write tag
			pres.Tags.Add(TagName, TagValue);
		}
		
		/// <summary>
		/// Sets this instance as the ribbon's EventHandler, picks the tab label case from the
		/// PowerPoint major version, then fills the video and audio device lists. For example,
		/// Version "15.0" gives 15 and the label in upper case. The device lists are appended to,
		/// not cleared, so this is meant to run once, from Startup.
		/// </summary>
		private void CustomizeRibbon()
		{
			try
			{
				VPRibbon r = Globals.Ribbons.VPRibbon;
				
				// set event handler
				r.EventHandler = this;

				// set tab label
				string[] versionArray = Globals.ThisAddIn.Application.Version.Split('.');
				int version = Conversions.ToInteger(versionArray[0]);

				switch (version)
				{
					case 14: // Office 2010 doesn't use all uppercase
						r.TabVideoPoint.Label = modVersionSpecific._ProgramGroupName;
						break;
					case 15: // Office 2013 uses all uppercase
						r.TabVideoPoint.Label = modVersionSpecific._ProgramGroupName.ToUpper();
						break;
					case 16: // Office 2016 / 365 doesn't use all uppercase
						r.TabVideoPoint.Label = modVersionSpecific._ProgramGroupName;
						break;
					default: // ignore
						r.TabVideoPoint.Label = modVersionSpecific._ProgramGroupName;
						break;
				}

				// populate video sources
				PopulateVideoInputDevices();

				// populate audio sources
				PopulateAudioInputDevices();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox(e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		internal bool PowerPointVersionOK()
		{
			if (Conversions.ToInteger(Globals.ThisAddIn.Application.Version.Split('.')[0]) == modVersionSpecific._SupportedPowerPointVersion)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		internal bool LicenseOK()
		{
			PresentationPoint.Library.Licensing licensing = modVersionSpecific.PPLIB.Licensing;
			if (Operators.CompareString(modVersionSpecific._ProductCode, "", false) != 0 && (licensing.IsLicensed() | licensing.IsDemo()))
			{
				// licensed or demo
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Adds one item for each capture device whose name does not start with "visioforge" in any
		/// letter case. It then selects the first item and fills the format and frame rate lists
		/// for it. With no devices at all, it only logs and the lists stay empty.
		/// </summary>
		private void PopulateVideoInputDevices()
		{
			VPRibbon r = Globals.Ribbons.VPRibbon;
			
			// get capture devices
			if (vc.Video_CaptureDevicesInfo.Count == 0)
			{
				modFunctions.LogMessageToFile("No video capture devices found! ");
			}
			else
			{
				for (int i = 0; i <= vc.Video_CaptureDevicesInfo.Count - 1; i++)
				{
					RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
					if (!vc.Video_CaptureDevicesInfo[i].Name.ToLower().StartsWith("visioforge"))
					{
						item.Label = vc.Video_CaptureDevicesInfo[i].Name;
						r.DropDownVideoInputDeviceDeviceName.Items.Add(item);
					}
				}

				if (r.DropDownVideoInputDeviceDeviceName.Items.Count > 0)
				{
					r.DropDownVideoInputDeviceDeviceName.SelectedItemIndex = 0;
                }

				// The index stays -1 when every device was filtered out, so the dependent lists
				// are then not filled.
				if (r.DropDownVideoInputDeviceDeviceName.SelectedItemIndex != -1) PopulateVideoInputFormats(r.DropDownVideoInputDeviceDeviceName.SelectedItem.Label);
				if (r.DropDownVideoInputDeviceDeviceName.SelectedItemIndex != -1) PopulateVideoFrameRanges(r.DropDownVideoInputDeviceDeviceName.SelectedItem.Label);
			}
		}

		/// <summary>
		/// Works like PopulateVideoInputDevices, but appends a "None" item after the devices. Index
		/// 0 is then the first device that passed the filter, or "None" if none did. With no audio
		/// devices at all it only logs, and not even "None" is added.
		/// </summary>
		private void PopulateAudioInputDevices()
		{
			VPRibbon r = Globals.Ribbons.VPRibbon;

			// get capture devices
			if (vc.Audio_CaptureDevicesInfo.Count == 0)
			{
				modFunctions.LogMessageToFile("No audio capture devices found! ");
			}
			else
			{
				for (int i = 0; i <= vc.Audio_CaptureDevicesInfo.Count - 1; i++)
				{
					RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
					if (!vc.Audio_CaptureDevicesInfo[i].Name.ToLower().StartsWith("visioforge"))
					{
						item.Label = vc.Audio_CaptureDevicesInfo[i].Name;
						r.DropDownAudioInputDeviceInputDevice.Items.Add(item);
					}
				}
				
				// add none option
				RibbonDropDownItem none = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
				// ButtonTestVP compares this label case-insensitively to decide whether audio is
				// captured, so the text must stay "none" in some case.
				none.Label = "None";

				r.DropDownAudioInputDeviceInputDevice.Items.Add(none);

				if (r.DropDownAudioInputDeviceInputDevice.Items.Count > 0)
				{
					r.DropDownAudioInputDeviceInputDevice.SelectedItemIndex = 0;
                }

				if (r.DropDownAudioInputDeviceInputDevice.SelectedItemIndex != -1) PopulateAudioInputLines(r.DropDownAudioInputDeviceInputDevice.SelectedItem.Label);
				if (r.DropDownAudioInputDeviceInputDevice.SelectedItemIndex != -1) PopulateAudioInputFormats(r.DropDownAudioInputDeviceInputDevice.SelectedItem.Label);
			}
		}

		/// <summary>
		/// Replaces the line list with the lines of the device whose name equals device exactly,
		/// then selects the first line. First() throws InvalidOperationException when no device has
		/// that name; RefreshAudios swallows it, and through PopulateAudioInputDevices it ends in
		/// CustomizeRibbon's message box.
		/// </summary>
		private void PopulateAudioInputLines(string device)
		{
			VPRibbon r = Globals.Ribbons.VPRibbon;
			
			// populate dropdown
			r.DropDownAudioInputLine.Items.Clear();
			List<string> lines = (from info in vc.Audio_CaptureDevicesInfo where info.Name == device select info).First().Lines;
			foreach (string s in lines)
			{
				RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
				item.Label = s;
				r.DropDownAudioInputLine.Items.Add(item);
			}

			if (r.DropDownAudioInputLine.Items.Count > 0)
			{
				r.DropDownAudioInputLine.SelectedItemIndex = 0;
            }
		}

		/// <summary>
		/// Same pattern as PopulateAudioInputLines, using the device's format list. It has the same
		/// exact-name precondition and throws the same way on a missing device.
		/// </summary>
		private void PopulateAudioInputFormats(string device)
		{
			VPRibbon r = Globals.Ribbons.VPRibbon;
			
			// populate dropdown
			r.DropDownAudioInputFormat.Items.Clear();
			List<string> lines = (from info in vc.Audio_CaptureDevicesInfo where info.Name == device select info).First().Formats;
			foreach (string s in lines)
			{
				RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
				item.Label = s;
				r.DropDownAudioInputFormat.Items.Add(item);
			}

			if (r.DropDownAudioInputFormat.Items.Count > 0)
			{
				r.DropDownAudioInputFormat.SelectedItemIndex = 0;
            }
		}

		/// <summary>
		/// Fills the format list for the video device with that exact name and selects the first
		/// entry. A missing name throws from First().
		/// </summary>
		private void PopulateVideoInputFormats(string device)
		{
			VPRibbon r = Globals.Ribbons.VPRibbon;
			
			// populate dropdown
			r.DropDownInputFormat.Items.Clear();
			List<string> fmts = (from info in vc.Video_CaptureDevicesInfo where info.Name == device select info).First().VideoFormats;
			foreach (string s in fmts)
			{
				RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
				item.Label = s;
				r.DropDownInputFormat.Items.Add(item);
			}

			if (r.DropDownInputFormat.Items.Count > 0)
			{
				r.DropDownInputFormat.SelectedItemIndex = 0;
            }
		}

		/// <summary>
		/// Builds the frame rate list for the video device with that exact name. The reported rate
		/// strings are parsed, ordered and reduced to one entry per rate before being added as
		/// labels.
		/// </summary>
		private void PopulateVideoFrameRanges(string device)
		{
			VPRibbon r = Globals.Ribbons.VPRibbon;

			r.DropDownFrameRate.Items.Clear();
			List<string> framerates = (from info in vc.Video_CaptureDevicesInfo where info.Name == device select info).First().VideoFrameRates;
			// SortedList orders the rates ascending. The indexer keeps one entry per rate, so a
			// device that reports the same rate for several formats lists that rate once.
			SortedList<double, double> sl = new SortedList<double, double>();
			foreach (string s in framerates)
			{
				double fps = Conversions.ToDouble(s);
				sl[fps] = fps;
			}

			var k = sl.Keys;
			foreach (double key in k)
			{
				string s = Conversions.ToString(key);
				RibbonDropDownItem item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();

				item.Label = s.ToString();
				r.DropDownFrameRate.Items.Add(item);
			}

			if (r.DropDownFrameRate.Items.Count > 0)
			{
				// Selects the last item, which is the highest rate after sorting. For example,
				// reported "30", "15" and "30" give the items 15 and 30, with 30 selected.
				r.DropDownFrameRate.SelectedItemIndex = r.DropDownFrameRate.Items.Count - 1;
            }
		}

		/// <summary>
		/// Adds the camera.png placeholder picture from the add-in folder and selects it. WriteTags
		/// then stores the ribbon's current settings on it, because WriteTags reads the selection.
		/// Any error is swallowed here without a message.
		/// </summary>
		internal void ButtoInsertVP()
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{
					PowerPoint.Presentation ppPres = Globals.ThisAddIn.Application.ActivePresentation;

					if (ppPres != null)
					{
						// In slide master or master thumbnail view, the placeholder goes on the
						// slide master instead of on a slide.
						if ((Globals.ThisAddIn.Application.ActiveWindow.ActivePane.ViewType == PowerPoint.PpViewType.ppViewSlideMaster)
							| (Globals.ThisAddIn.Application.ActiveWindow.ActivePane.ViewType == PowerPoint.PpViewType.ppViewMasterThumbnails))
						{
							string pngFilename = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "camera.png");
							if (File.Exists(pngFilename))
							{
								// The picture is embedded, not linked (LinkToFile false,
								// SaveWithDocument true), at 50, 50 with size 200 by 150 points.
								// Selecting it makes it the shape that WriteTags reads.
								Globals.ThisAddIn.Application.ActivePresentation.SlideMaster.Shapes.AddPicture(pngFilename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 50, 50, 200, 150).Select(Microsoft.Office.Core.MsoTriState.msoTrue);
								WriteTags();
							}
							else
							{
								Interaction.MsgBox("Default picture " + pngFilename + " not found! Cannot continue. ", MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
							}
						}
						else
						{
							// choose a slide
							if (ppPres.Slides.Count > 0)
							{
								// View.Slide is the slide shown in the active window. A
								// presentation with no slides gets nothing and no message.
								PowerPoint.Slide slide = (PowerPoint.Slide) Globals.ThisAddIn.Application.ActiveWindow.View.Slide;
								if (slide != null)
								{
									// find the picture
									string pngFilename = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "camera.png");
									if (File.Exists(pngFilename))
									{
										slide.Shapes.AddPicture(pngFilename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 50, 50, 200, 150).Select(Microsoft.Office.Core.MsoTriState.msoTrue);
										WriteTags();
                                    }
									else
									{
										Interaction.MsgBox("Default picture " + pngFilename + " not found! Cannot continue. ", MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;

				ProjectData.ClearProjectError();
            }
		}

		/// <summary>
		/// Clears the shape's stored settings through VPShape and then deletes the shape itself.
		/// When a child inside a group is selected, only that child is cleared and deleted.
		/// </summary>
		internal void ButtonRemoveVP()
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{
					PowerPoint.Shape shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ShapeRange[1];

					if ((shTemp.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && Globals.ThisAddIn.Application.ActiveWindow.Selection.HasChildShapeRange)
					{
						// get ungrouped shape
						shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ChildShapeRange[1];
					}

					if (shTemp != null)
					{
						VPShape shape = new VPShape(Globals.ThisAddIn.Application.ActivePresentation, shTemp);
						if (shape != null)
						{
							shape.Clear();
						}

						// delete shape
						shTemp.Delete();
					}

					SetControls();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex47 = ex;
				Interaction.MsgBox("Could not remove VideoPoint settings: " + ex47.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Loads the selected shape's text overlay settings into the form and writes them all back
		/// only on OK. SetControls runs afterwards, whether or not the dialog was confirmed.
		/// </summary>
		internal void TextOverlay()
		{
			PowerPoint.Shape shTemp;
			VPShape shape;
			FrmTextOverlay frmTO;
			
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{

					shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ShapeRange[1];

					if ((shTemp.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && Globals.ThisAddIn.Application.ActiveWindow.Selection.HasChildShapeRange)
					{
						// get ungrouped shape
						shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ChildShapeRange[1];
					}

					if (shTemp != null)
					{
						shape = new VPShape(Globals.ThisAddIn.Application.ActivePresentation, shTemp);
						if (shape != null)
						{
							// populate form
							frmTO = new FrmTextOverlay();

							frmTO.UseTextOverlay = shape.TextOverlayEnabled;
							frmTO.OverlayText = shape.TextOverlayText;
							System.Drawing.Font f = default(System.Drawing.Font);
							try
							{
								// A font string that fails to parse is ignored and leaves f at its
								// default, null, so the form receives no font.
								f = modFunctions.StringToFont(shape.TextOverlayFont);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								Exception e = ex;
								ProjectData.ClearProjectError();
                            }
							frmTO.TextFont = f;
							frmTO.TextFontColor = modFunctions.StringToColor(shape.TextOverlayColor);
							frmTO.Left = shape.TextOverlayLeft;
							frmTO.Top = shape.TextOverlayTop;
							frmTO.Transparency = shape.TextOverlayTransparency;

							if (frmTO.ShowDialog() == DialogResult.OK)
							{
								shape.TextOverlayEnabled = frmTO.UseTextOverlay;
								shape.TextOverlayText = frmTO.OverlayText;
								// The font is stored as its ToString text, followed by "
								// ,FontStyle=" and the integer FontStyle of the chosen TextFont (for
								// example Bold | Italic = 3).
								shape.TextOverlayFont = frmTO.TextFont.ToString() + " ,FontStyle=" + Conversions.ToString((int)frmTO.TextFont.Style);
								// Color.Name returns the known name, such as "Red", or for other
								// colours an ARGB hex string. StringToColor reads that name back
								// when the form or the test loads it.
								shape.TextOverlayColor = frmTO.TextFontColor.Name;
								shape.TextOverlayLeft = frmTO.Left;
								shape.TextOverlayTop = frmTO.Top;
								shape.TextOverlayTransparency = frmTO.Transparency;
							}
						}
					}

					SetControls();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex19 = ex;
				Interaction.MsgBox("Could not write shape settings: " + ex19.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Same flow as TextOverlay for the image overlay: the file name, position and transparency
		/// are loaded into the form and saved only on OK.
		/// </summary>
		internal void ImageOverlay()
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{
					PowerPoint.Shape shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ShapeRange[1];

					if ((shTemp.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && Globals.ThisAddIn.Application.ActiveWindow.Selection.HasChildShapeRange)
					{
						// get ungrouped shape
						shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ChildShapeRange[1];
					}

					if (shTemp != null)
					{
						VPShape shape = new VPShape(Globals.ThisAddIn.Application.ActivePresentation, shTemp);
						if (shape != null)
						{
							// populate form
							frmImageOverlay frmIO = new frmImageOverlay();

							frmIO.UseImageOverlay = shape.ImageOverlayEnabled;
							frmIO.Filename = shape.ImageOverlayFilename;
							frmIO.Left = shape.ImageOverlayLeft;
							frmIO.Top = shape.ImageOverlayTop;
							frmIO.Transparency = shape.ImageOverlayTransparency;

							if (frmIO.ShowDialog() == DialogResult.OK)
							{
								shape.ImageOverlayEnabled = frmIO.UseImageOverlay;
								shape.ImageOverlayFilename = frmIO.Filename;
								shape.ImageOverlayLeft = frmIO.Left;
								shape.ImageOverlayTop = frmIO.Top;
								shape.ImageOverlayTransparency = frmIO.Transparency;
							}
						}
					}

					SetControls();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex23 = ex;
				Interaction.MsgBox("Could not write shape settings: " + ex23.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Previews the selected shape's settings in a test video form. It sets up the source and
		/// audio, clears earlier effects, starts capture, attaches the text and image overlays by
		/// name, then shows the form as a modal dialog. A shape with no source only shows a message
		/// and returns before SetControls.
		/// </summary>
		internal void ButtonTestVP()
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{
					PowerPoint.Shape shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ShapeRange[1];

					if ((shTemp.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) && Globals.ThisAddIn.Application.ActiveWindow.Selection.HasChildShapeRange)
					{
						// get ungrouped shape
						shTemp = Globals.ThisAddIn.Application.ActiveWindow.Selection.ChildShapeRange[1];
					}

					if (shTemp != null)
					{
						VPShape shape = new VPShape(Globals.ThisAddIn.Application.ActivePresentation, shTemp);
						if (shape != null)
						{
							frmVideo frmv = new frmVideo();
							frmv.TestMode = true;

							VisioForge.Controls.UI.WinForms.VideoCapture vidCapture = frmv.VideoCapture1;
							switch (shape.Source)
							{
								case VPShape.enumSourceSelection.Nothing:
									Interaction.MsgBox("No source set. Select your source. ", MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
									return;
								case VPShape.enumSourceSelection.DirectVideoInput:     
									vidCapture.Video_CaptureDevice_Format_UseBest = false; // don't use the best format, use the chosen if any
									vidCapture.Video_CaptureDevice = shape.VideoInputDevice;
									vidCapture.Mode = VFVideoCaptureMode.VideoCapture;
									vidCapture.Video_CaptureDevice_Format = shape.VideoInputFormat;
									vidCapture.Video_CaptureDevice_FrameRate = (float) shape.VideoInputFrameRate;
									// Chroma keying is set up only when it is enabled and the
									// picture file exists; otherwise the video is shown without
									// it.
									if (shape.UseChromaKey && File.Exists(shape.ChromaKeyPicture))
									{
										vidCapture.ChromaKey = new VisioForge.Shared.MFP.MFPChromaKey();
										vidCapture.ChromaKey.ContrastHigh = 150;
										vidCapture.ChromaKey.ContrastLow = 10;
										vidCapture.ChromaKey.ImageFilename = shape.ChromaKeyPicture;
										vidCapture.ChromaKey.Color = VFChromaColor.Green;
									}
									break;
								case VPShape.enumSourceSelection.IPCamera: 
									vidCapture.IP_Camera_Source = new VisioForge.Types.Sources.IPCameraSourceSettings();
									vidCapture.IP_Camera_Source.Type = VFIPSource.JPEG;
									vidCapture.IP_Camera_Source.URL = shape.IPCameraURL;
									vidCapture.Mode = VFVideoCaptureMode.IPCapture;
									break;
							}

							// audio
							if ((shape.AudioInputDevice != null) && (Operators.CompareString(shape.AudioInputDevice.ToLower(), "none", false) != 0))
							{
								// Audio counts as chosen when the device is not null and not
								// "none" in any letter case. The device, line and format are
								// assigned below, once the source is known to be video or IP
								// camera.
								vidCapture.Audio_PlayAudio = true;
							}
							
							// overlay
							vidCapture.Video_Effects_Enabled = shape.TextOverlayEnabled | shape.ImageOverlayEnabled;
							// Clears effects left from an earlier run before the named effects are
							// looked up and added again below.
							vidCapture.Video_Effects_Clear();

							// test
							if ((shape.Source == VPShape.enumSourceSelection.DirectVideoInput) | (shape.Source == VPShape.enumSourceSelection.IPCamera))
							{
								// audio
								if ((shape.AudioInputDevice != null) && (Operators.CompareString(shape.AudioInputDevice.ToLower(), "none", false) != 0))
								{
									vidCapture.Audio_CaptureDevice = shape.AudioInputDevice;
									vidCapture.Audio_CaptureDevice_Line = shape.AudioInputLine;
									vidCapture.Audio_CaptureDevice_Format = shape.AudioInputformat;

									vidCapture.Audio_PlayAudio = true;
								}

								// Start runs before the effects are attached and FinalStart after
								// them. An effect error is only logged, so the preview still opens
								// without that overlay.
								frmv.Start();

								// video effects
								try
								{
									if (shape.TextOverlayEnabled)
									{
										IVFVideoEffectTextLogo effectTextLogo;
										// The effect is found by its name, so an existing one is
										// reused instead of a second "TextLogo" being added.
										IVFVideoEffect effect = vidCapture.Video_Effects_Get("TextLogo");
										if (effect == null)
										{
											effectTextLogo = new VFVideoEffectTextLogo(shape.TextOverlayEnabled, "TextLogo", 0, 0);
											vidCapture.Video_Effects_Add(effectTextLogo);
										}
										else
										{
											effectTextLogo = (IVFVideoEffectTextLogo) effect;
										}

										effectTextLogo.Enabled = shape.TextOverlayEnabled;
										effectTextLogo.Text = shape.TextOverlayText;
										effectTextLogo.Left = Convert.ToInt32(shape.TextOverlayLeft);
										effectTextLogo.Top = Convert.ToInt32(shape.TextOverlayTop);
										effectTextLogo.Font = modFunctions.StringToFont(shape.TextOverlayFont);
										effectTextLogo.FontColor = modFunctions.StringToColor(shape.TextOverlayColor.ToString());
										effectTextLogo.TransparencyLevel = shape.TextOverlayTransparency;

										effectTextLogo.Update();
									}
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									Exception e = ex;
									modFunctions.LogMessageToFile("error: " + e.Message);
									ProjectData.ClearProjectError();
								}
								
								try
								{
									if (shape.ImageOverlayEnabled)
									{
										IVFVideoEffectImageLogo effectImageLogo;
										IVFVideoEffect effect = vidCapture.Video_Effects_Get("ImageLogo");
										if (effect == null)
										{
											effectImageLogo = new VFVideoEffectImageLogo(shape.ImageOverlayEnabled, "ImageLogo", 0, 0);
											vidCapture.Video_Effects_Add(effectImageLogo);
										}
										else
										{
											effectImageLogo = (IVFVideoEffectImageLogo) effect;
										}

										effectImageLogo.Enabled = shape.ImageOverlayEnabled;
										effectImageLogo.Filename = shape.ImageOverlayFilename;
										// Convert.ToUInt32 throws OverflowException for a negative
										// offset, which the catch below logs.
										effectImageLogo.Left = Convert.ToUInt32(shape.ImageOverlayLeft);
										effectImageLogo.Top = Convert.ToUInt32(shape.ImageOverlayTop);
										effectImageLogo.TransparencyLevel = shape.ImageOverlayTransparency;
										effectImageLogo.AnimationEnabled = true;
										effectImageLogo.Update();
									}
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									Exception e = ex;
									modFunctions.LogMessageToFile("Error: " + e.Message);
									ProjectData.ClearProjectError();
								}

								frmv.FinalStart();
								frmv.Visible = false;
								// ShowDialog throws when the form is already visible, so it is
								// hidden first.
								frmv.ShowDialog();
							}

							vidCapture = null;
						}
					}
					else
					{
						modFunctions.LogMessageToFile("<< >>");
					}

					SetControls();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex41 = ex;
				Interaction.MsgBox("Error: " + ex41.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Handles the start of a show. A show that is not full screen only gets a warning, and
		/// only when VPSlideShow.VideoPointEnabled reports video content for that window. A
		/// full-screen show hands the window to a new VPSlideShow. In both cases ss is replaced.
		/// </summary>
		public void SlideShowBegin(PowerPoint.SlideShowWindow Wn)
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK())
				{
					if (Wn.IsFullScreen != Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						ss = new VPSlideShow();
						if (ss.VideoPointEnabled(Wn))
						{
							Interaction.MsgBox(My.MyProject.Application.Info.ProductName + " can only work with a full screen slide show. Check your slide show type! ", MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
						}
					}
					else
					{
						ss = new VPSlideShow();
						ss.SlideShowBegin(Wn);
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// &amp; binds tighter than &amp;&amp;, so the version and license checks both run, and
		/// then ss must be non-null.
		/// </summary>
		public void SlideShowEnd(PowerPoint.Presentation Pres)
		{
			try
			{
				// check Powerpoint version
				if (PowerPointVersionOK() & LicenseOK() && ss != null)
				{
					ss.SlideShowEnd();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Not gated on version or license; ss is set only inside the gated block of
		/// SlideShowBegin, so it is null when that check failed.
		/// </summary>
		public void SlideShowNextSlide(PowerPoint.SlideShowWindow Wn)
		{
			try
			{
				if (ss != null)
				{
					ss.SlideShowNextSlide(Wn);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// The website, help and update buttons each open their address from modVersionSpecific
		/// through OpenAddress.
		/// </summary>
		internal void ButtonMiscWebsite()
		{
			OpenAddress(modVersionSpecific._WebsiteURL);
		}

		internal void ButtonMiscHelp()
		{
			OpenAddress(modVersionSpecific._HelpURL);
		}

		internal void ButtonMiscCheckForUpdates()
		{
			OpenAddress(modVersionSpecific._UpdateURL);
		}

		/// <summary>
		/// The library's about box shows the product details set on PPLIB at startup.
		/// </summary>
		internal void ButtonMiscAbout()
		{
			try
			{
				modVersionSpecific.PPLIB.ShowAbout();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox(e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Opens a web address in the user's browser. A failure is shown, not thrown.
		/// </summary>
		private void OpenAddress(string address)
		{
			try
			{
				// A URL given to Process.Start opens in the default handler, because
				// UseShellExecute defaults to true on .NET Framework.
				System.Diagnostics.Process.Start(address);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				Interaction.MsgBox("Could not open " + address + ": " + e.Message, MsgBoxStyle.Exclamation, modVersionSpecific._ProgramName);
				ProjectData.ClearProjectError();
			}
		}
	}
}
