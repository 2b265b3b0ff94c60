/*
 * Stores a video source and overlay settings for one PowerPoint shape as tags on that shape, every
 * tag name starting with "PRESENTATIONPOINT VIDEOPOINT ". Each property getter looks its tag up
 * through ReadTag and falls back to a fixed default when the tag is absent or the read fails, and
 * each setter goes through WriteTag, which replaces any tag of the same name. Values are kept as
 * strings, so numbers and booleans are converted with the Visual Basic Conversions helpers on the
 * way in and out. Enabled reports whether any such tag exists, and Clear removes all of them.
 */
using System;
using Microsoft.VisualBasic;
using static Microsoft.VisualBasic.CompilerServices.ProjectData;

using Microsoft.VisualBasic.CompilerServices;

namespace VP16
{
	
	public class VPShape
	{

        private Microsoft.Office.Interop.PowerPoint.Presentation _Presentation;
		/// <summary>
		/// Every read and write in this class goes to this shape's Tags collection.
		/// </summary>
		private Microsoft.Office.Interop.PowerPoint.Shape _Shape;
		
		public VPShape(Microsoft.Office.Interop.PowerPoint.Presentation Presentation, Microsoft.Office.Interop.PowerPoint.Shape Shape, string Tag = "")
		{
			_Presentation = Presentation;
			_Shape = Shape;
		}

		/// <summary>
		/// Removes every tag whose name starts with the settings prefix, leaving other tags on the
		/// shape alone; afterwards Enabled returns false.
		/// </summary>
		public void Clear()
		{
			string TagName;
			// Tags are indexed from 1 to Count. Walking downward means a deletion only moves tags
			// that have already been checked, so none is skipped. With tags A, B, C and B deleted
			// at index 2, C slides to index 2, but the loop has already passed it.
			int idx = _Shape.Tags.Count;
			while (idx >= 1)
			{
				TagName = _Shape.Tags.Name(idx);
				if (TagName.StartsWith("PRESENTATIONPOINT VIDEOPOINT "))
				{
					_Shape.Tags.Delete(TagName);
				}
				idx += -1;
			}
		}

		/// <summary>
		/// Returns the value of the tag whose name equals TagName in upper case, or null when no
		/// tag matches or an error other than a busy server is thrown.
		/// </summary>
		private object ReadTag(string TagName)
		{
			bool Working = true;
			// When PowerPoint rejects the call as busy, the catch block leaves Working true, so
			// the whole scan starts again from the first tag.
			while (Working)
			{

				// Retry can occur if PowerPoint is really busy
				try
				{
					int icount = _Shape.Tags.Count;
					int idx = 1;
					while (idx <= icount)
					{
						string thetag = _Shape.Tags.Name(idx);
						string thevalue = _Shape.Tags.Value(idx);
						// The final argument false makes this a binary, case-sensitive comparison.
						// It is made against the upper-cased TagName, so callers may pass the name
						// in any case.
						if (Operators.CompareString(thetag, TagName.ToUpper(), false) == 0)
						{
							return thevalue;
						}
						idx = checked(idx + 1);
					}
					Working = false;
				}
				catch (Exception ex)
				{
                    // Records the exception in the Visual Basic Err state and clears it again on
                    // both paths, so nothing is left set after this method returns.
                    SetProjectError(ex);
                    Exception e = ex;
					// Only the busy-server error is retried; any other failure reads as "tag
					// missing" and the getter returns its default.
					if (!e.Message.Contains("RPC_E_SERVERCALL_RETRYLATER"))
					{
                        ClearProjectError();
                        return null;
					}
                    ClearProjectError();
                }
            }

			return null;
		}

		/// <summary>
		/// Runs the same case-insensitive name scan as ReadTag but has no retry, so a COM error
		/// here reaches the caller of WriteTag.
		/// </summary>
		private bool TagExists(string TagName)
		{
			int icount = _Shape.Tags.Count;
			int idx = 1;

			while (idx <= icount)
			{
				string thetag = _Shape.Tags.Name(idx);
				_Shape.Tags.Value(idx);

				if (Operators.CompareString(thetag, TagName.ToUpper(), false) == 0)
				{
					return true;
				}
				idx = checked(idx + 1);
			}
			return false;
		}

		/// <summary>
		/// Deletes an existing tag first so the shape ends up with exactly one tag of this name,
		/// holding TagValue.
		/// </summary>
		private void WriteTag(string TagName, string TagValue)
		{
			if (TagExists(TagName))
			{
				_Shape.Tags.Delete(TagName);
			}
			_Shape.Tags.Add(TagName, TagValue);
		}

		/// <summary>
		/// True as soon as any tag carries the settings prefix, so setting any property below makes
		/// the shape count as enabled.
		/// </summary>
		public bool Enabled()
		{
			int icount = _Shape.Tags.Count;
			int idx = 1;

			while (idx <= icount)
			{
				string thetag = _Shape.Tags.Name(idx);
				if (thetag.StartsWith("PRESENTATIONPOINT VIDEOPOINT "))
				{
					return true;
				}
				idx = checked(idx + 1);
			}
			return false;
		}

		/// <summary>
		/// Stored in the SOURCE tag as its integer value: Nothing 0, DirectVideoInput 1, IPCamera
		/// 2. The order must not change, or shapes already saved would map to a different source.
		/// </summary>
		public enum enumSourceSelection
		{
			Nothing,
			DirectVideoInput,
			IPCamera
		}

		/// <summary>
		/// A missing tag gives Nothing. A stored "2" is converted to the integer 2 and cast to
		/// IPCamera; a value that is not numeric makes Conversions.ToInteger throw.
		/// </summary>
		public enumSourceSelection Source
		{
			get
			{
				enumSourceSelection functionReturnValue;
				// Each ReadTag call scans all tags, so reading a present value costs two scans:
				// one to test for null and one to convert.
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT SOURCE") == null)
				{
					functionReturnValue = enumSourceSelection.Nothing;
				}
				else
				{
					functionReturnValue = (enumSourceSelection)Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT SOURCE"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT SOURCE", Conversions.ToString((int)value));
			}
		}

		public string VideoInputDevice
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTDEVICE") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTDEVICE"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTDEVICE", value);
			}
		}

		public string VideoInputFormat
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTFORMAT") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTFORMAT"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTFORMAT", value);
			}
		}

		/// <summary>
		/// Returns -1 when no frame rate has been stored.
		/// </summary>
		public double VideoInputFrameRate
		{
			get
			{
				double functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTFRAMERATE") == null)
				{
					functionReturnValue = -1;
				}
				else
				{
					functionReturnValue = Conversions.ToDouble(ReadTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTFRAMERATE"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT VIDEOINPUTFRAMERATE", Conversions.ToString(value));
			}
		}

		public string AudioInputDevice
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTDEVICE") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTDEVICE"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTDEVICE", value);
			}
		}

		public string AudioInputLine
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTLINE") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTLINE"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTLINE", value);
			}
		}

		public string AudioInputformat
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTFORMAT") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTFORMAT"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT AUDIOINPUTFORMAT", value);
			}
		}

		public string IPCameraURL
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT IPCAMERAURL") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT IPCAMERAURL"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT IPCAMERAURL", value);
			}
		}

		/// <summary>
		/// The setter stores true as "-1" and false as "0". Conversions.ToBoolean turns any nonzero
		/// number back into true, so "-1" reads as true.
		/// </summary>
		public bool TextOverlayEnabled
		{
			get
			{
				bool functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYENABLED") == null)
				{
					functionReturnValue = false;
				}
				else
				{
					functionReturnValue = Conversions.ToBoolean(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYENABLED"));
				}
				return functionReturnValue;
			}

			set
			{
				// -(1) gives -1 for true and -(0) gives 0 for false, in line with the Visual Basic
				// numeric form of True.
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYENABLED", Conversions.ToString(-(value != false ? 1 : 0)));
			}
		}

		public string TextOverlayText
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTEXT") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTEXT"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTEXT", value);
			}
		}

		/// <summary>
		/// Unlike most string setters here, this one calls value.ToString(), so assigning null
		/// throws instead of being written.
		/// </summary>
		public string TextOverlayFont
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYFONT") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYFONT"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYFONT", value.ToString());
			}
		}

		/// <summary>
		/// Like TextOverlayFont, the setter calls value.ToString() and throws on null.
		/// </summary>
		public string TextOverlayColor
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYCOLOR") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYCOLOR"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYCOLOR", value.ToString());
			}
		}

		/// <summary>
		/// Left and top positions default to 10 when unset, and transparency defaults to 50.
		/// </summary>
		public int TextOverlayLeft
		{
			get
			{
				int functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYLEFT") == null)
				{
					functionReturnValue = 10;
				}
				else
				{
					functionReturnValue = Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYLEFT"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYLEFT", Conversions.ToString(value));
			}
		}

		public int TextOverlayTop
		{
			get
			{
				int functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTOP") == null)
				{
					functionReturnValue = 10;
				}
				else
				{
					functionReturnValue = Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTOP"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTOP", Conversions.ToString(value));
			}
		}

		public int TextOverlayTransparency
		{
			get
			{
				int functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTRANSPARENCY") == null)
				{
					functionReturnValue = 50;
				}
				else
				{
					functionReturnValue = Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTRANSPARENCY"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT TEXTOVERLAYTRANSPARENCY", Conversions.ToString(value));
			}
		}
		/// <summary>
		/// Uses the same "-1"/"0" storage as TextOverlayEnabled.
		/// </summary>
		public bool ImageOverlayEnabled
		{
			get
			{
				bool functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYENABLED") == null)
				{
					functionReturnValue = false;
				}
				else
				{
					functionReturnValue = Conversions.ToBoolean(ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYENABLED"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYENABLED", Conversions.ToString(-(value != false ? 1 : 0)));
			}
		}

		public string ImageOverlayFilename
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYFILENAME") == null)
				{
					functionReturnValue = null;
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYFILENAME"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYFILENAME", value);
			}
		}

		public int ImageOverlayLeft
		{
			get
			{
				int functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYLEFT") == null)
				{
					functionReturnValue = 10;
				}
				else
				{
					functionReturnValue = Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYLEFT"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYLEFT", Conversions.ToString(value));
			}
		}

		public int ImageOverlayTop
		{
			get
			{
				int functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTOP") == null)
				{
					functionReturnValue = 10;
				}
				else
				{
					functionReturnValue = Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTOP"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTOP", Conversions.ToString(value));
			}
		}

		/// <summary>
		/// The tag key must stay exactly as written here, since shapes already saved hold their
		/// value under this name. Renaming it would make every existing value read as the default
		/// of 50.
		/// </summary>
		public int ImageOverlayTransparency
		{
			get
			{
				int functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTRANSPENCY") == null)
				{
					functionReturnValue = 50;
				}
				else
				{
					functionReturnValue = Conversions.ToInteger(ReadTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTRANSPENCY"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT IMAGEOVERLAYTRANSPENCY", Conversions.ToString(value));
			}
		}

		/// <summary>
		/// Uses the same "-1"/"0" storage as the other boolean settings and reads as false when the
		/// tag is absent.
		/// </summary>
		public bool UseChromaKey
		{
			get
			{
				bool functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT USECHROMAKEY") == null)
				{
					functionReturnValue = false;
				}
				else
				{
					functionReturnValue = Conversions.ToBoolean(ReadTag("PRESENTATIONPOINT VIDEOPOINT USECHROMAKEY"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT USECHROMAKEY", Conversions.ToString(-(value != false ? 1 : 0)));
			}
		}

		/// <summary>
		/// Returns an empty string rather than null when no picture is stored, unlike the other
		/// string settings.
		/// </summary>
		public string ChromaKeyPicture
		{
			get
			{
				string functionReturnValue;
				if (ReadTag("PRESENTATIONPOINT VIDEOPOINT CHROMAKEYPICTURE") == null)
				{
					functionReturnValue = "";
				}
				else
				{
					functionReturnValue = Conversions.ToString(ReadTag("PRESENTATIONPOINT VIDEOPOINT CHROMAKEYPICTURE"));
				}
				return functionReturnValue;
			}

			set
			{
				WriteTag("PRESENTATIONPOINT VIDEOPOINT CHROMAKEYPICTURE", value);
			}
		}
	}
}
