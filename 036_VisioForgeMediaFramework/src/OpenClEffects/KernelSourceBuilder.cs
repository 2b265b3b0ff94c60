/*
 * Assembles the OpenCL C source text for one image kernel from a sequence of effect objects.
 * BuildKernelSource runs four stages in a fixed order, each taking the text so far and returning a
 * longer copy. First come table resources, one per effect type in use. Then comes the header
 * resource, then one parameterised snippet per enabled effect in sequence order, and finally the
 * footer resource. The effect sequence is enumerated twice, once for tables and once for snippets,
 * so it must yield the same items both times. Disabled effects add nothing to the text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VisioForge.MediaFramework.OpenCL;
using VisioForge.Types;

namespace OpenClEffects
{
	/// <summary>
	/// OpenCL program builder
	/// </summary>
	[Localizable(false)]
	internal static class KernelSourceBuilder
	{
		/// <summary>
		/// This text opens a kernel named MainKernel that reads img1 and writes img2. Each work
		/// item takes its pixel position from global ids 0 and 1. It reads that pixel as uint4 val,
		/// using unnormalised coordinates, clamp addressing and nearest filtering.
		/// </summary>
		private const string KernelHeaderTemplate = "\r\n__kernel void MainKernel(__read_only image2d_t img1,\r\n                         __write_only image2d_t img2)\r\n{\r\n    const sampler_t smp = CLK_NORMALIZED_COORDS_FALSE | //Natural coordinates\r\n    CLK_ADDRESS_CLAMP | //Clamp to zeros\r\n    CLK_FILTER_NEAREST; //Don't interpolate\r\n\r\n    int2 pos = (int2)(get_global_id(0), get_global_id(1));\r\n\r\n    uint4 val = read_imageui(img1, smp, pos);\r\n";

		/// <summary>
		/// This text closes the kernel body: it writes val to img2 at the same position the header
		/// read from.
		/// </summary>
		private const string KernelFooterTemplate = "    \r\n    write_imageui(img2, pos, val);\r\n}\r\n";

		/// <summary>
		/// Generates pipeline
		/// </summary>
		/// <param name="effects">OpenCL effects</param>
		/// <returns>Generated pipeline</returns>
		public static string BuildKernelSource(IEnumerable<VFOpenCLEffectBase> effects)
		{
			// Strings are immutable, so every stage below returns a new string that must be
			// assigned back. Skipping an assignment would silently drop that stage's text.
			string source = string.Empty;

			// The tables come before the kernel header, so they sit outside the kernel body at
			// program scope. The effect snippets must fall between the header and the footer,
			// which is why this order cannot change.
			source = AppendTables(effects, source);
			source = AppendKernelHeader(source);
			source = AppendEffects(effects, source);
			source = AppendKernelFooter(source);

			return source;
		}

		/// <summary>
		/// The first pass only raises a flag per effect type, and the second pass emits the tables
		/// in the fixed order of the if blocks below. So each table appears at most once, however
		/// many effects share a type: two Contrast effects give one TableContrast. The list order
		/// does not matter either: [Hue, Palette] still yields TablePalette before TableHue.
		/// </summary>
		private static string AppendTables(IEnumerable<VFOpenCLEffectBase> effects, string source)
		{
			bool needPaletteTable = false;
			bool needGrayscaleTable = false;
			bool needInvertTable = false;
			bool needSepiaTable = false;
			bool needHDRToneTable = false;
			bool needHDRSaturationTable = false;
			bool needHDRAutoGammaTable = false;
			bool needHDRColorTemperatureTable = false;
			bool needContrastTable = false;
			bool needLumaTable = false;
			bool needBrightnessTable = false;
			bool needSaturationTable = false;
			bool needHueTable = false;
			bool needGammaSplitTable = false;
			bool needGammaCorrectionTable = false;
			bool needGainSplitTable = false;

			foreach (VFOpenCLEffectBase effect in effects)
			{
				// A disabled effect sets no flag, so its table is left out unless an enabled
				// effect of the same type needs it.
				if (!effect.Enabled) continue;

				switch (effect.EffectType)
				{
					case VFOpenCLEffectType.Palette:
						needPaletteTable = true;
						break;
					case VFOpenCLEffectType.Grayscale:
						needGrayscaleTable = true;
						break;
					case VFOpenCLEffectType.Invert:
						needInvertTable = true;
						break;
					case VFOpenCLEffectType.Sepia:
						needSepiaTable = true;
						break;
					case VFOpenCLEffectType.HDRTone:
						needHDRToneTable = true;
						break;
					case VFOpenCLEffectType.HDRSaturation:
						needHDRSaturationTable = true;
						break;
					case VFOpenCLEffectType.HDRAutoGamma:
						needHDRAutoGammaTable = true;
						break;
					case VFOpenCLEffectType.HDRColorTemperature:
						needHDRColorTemperatureTable = true;
						break;
					case VFOpenCLEffectType.Contrast:
						needContrastTable = true;
						break;
					case VFOpenCLEffectType.Luma:
						needLumaTable = true;
						break;
					case VFOpenCLEffectType.Brightness:
						needBrightnessTable = true;
						break;
					case VFOpenCLEffectType.Saturation:
						needSaturationTable = true;
						break;
					case VFOpenCLEffectType.Hue:
						needHueTable = true;
						break;
					case VFOpenCLEffectType.GammaSplit:
						needGammaSplitTable = true;
						break;
					case VFOpenCLEffectType.GainSplit:
						needGainSplitTable = true;
						break;
					case VFOpenCLEffectType.GammaCorrection:
						needGammaCorrectionTable = true;
						break;
					// Effect types not listed here need no table and add nothing.
					default:
						break;
				}
			}

			// The emission order below differs from the switch: TableGammaCorrection is written
			// before TableGainSplit.
			if (needPaletteTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TablePalette + Environment.NewLine;
			}
			if (needGrayscaleTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableGrayscale + Environment.NewLine;
			}
			if (needInvertTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableInvert + Environment.NewLine;
			}
			if (needSepiaTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableSepia + Environment.NewLine;
			}
			if (needHDRToneTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableHDRTone + Environment.NewLine;
			}
			if (needHDRSaturationTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableHDRSaturation + Environment.NewLine;
			}
			if (needHDRAutoGammaTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableHDRAutoGamma + Environment.NewLine;
			}
			if (needHDRColorTemperatureTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableHDRColorTemperature + Environment.NewLine;
			}
			if (needContrastTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableContrast + Environment.NewLine;
			}
			if (needLumaTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableLuma + Environment.NewLine;
			}
			if (needBrightnessTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableBrightness + Environment.NewLine;
			}
			if (needSaturationTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableSaturation + Environment.NewLine;
			}
			if (needHueTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableHue + Environment.NewLine;
			}
			if (needGammaSplitTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableGammaSplit + Environment.NewLine;
			}
			if (needGammaCorrectionTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableGammaCorrection + Environment.NewLine;
			}
			if (needGainSplitTable)
			{
				source = source + Resources.VFOpenCLProcessorPipelineResources.TableGainSplit + Environment.NewLine;
			}

			return source;
		}

		private static string AppendKernelHeader(string source)
		{
			{
				// PipelineHeader is joined to the object returned by GetNewLine. String
				// concatenation turns that object into its text.
				source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineHeader + GetNewLine();
			}
			return source;
		}

		private static string AppendKernelFooter(string source)
		{
			{
				// ConcatThreeParts works on objects, so its result is cast back to string. The
				// footer, followed by a newline, ends up as the last text of the program.
				source = (string)ConcatThreeParts(source, Resources.VFOpenCLProcessorPipelineResources.PipelineFooter, GetNewLine());
			}
			return source;
		}

		/// <summary>
		/// Snippets are appended in the order the sequence yields enabled effects, so that order
		/// fixes the order of the steps inside the kernel body. Parameters are cast to int and
		/// spliced in as decimal text between resource fragments. For example, Contrast with
		/// parameters 10 and 20 emits PipelineToffsetContrast, "10", PipelineToffsetContrast2,
		/// "20", PipelineToffsetContrastEnd and a newline. Types with no case here emit nothing.
		/// </summary>
		private static string AppendEffects(IEnumerable<VFOpenCLEffectBase> effects, string source)
		{
			foreach (VFOpenCLEffectBase effect in effects)
			{
				if (effect.Enabled)
				{
					VFOpenCLEffectType effectType = effect.EffectType;
					switch (effectType)
					{
						case VFOpenCLEffectType.Palette:
							{
								// Palette reads only Parameters[0], so that index must exist.
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetPalette + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetPaletteEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.Grayscale:
							// Grayscale, Invert, Sepia, HDRTone and Saturation use no parameters
							// and append their fixed snippet as is.
							source += Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGrayscale + Environment.NewLine;
							break;
						case VFOpenCLEffectType.Invert:
							source += Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetInvert + Environment.NewLine;
							break;
						case VFOpenCLEffectType.Sepia:
							source += Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetSepia + Environment.NewLine;
							break;
						case VFOpenCLEffectType.HDRTone:
							source += Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRTone + Environment.NewLine;
							break;
						case VFOpenCLEffectType.HDRSaturation:
							{
								// HDRSaturation and the types after it that splice two values read
								// Parameters[0] and Parameters[1], so both indexes must exist.
								// Each value goes between its own pair of resource fragments.
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRSaturation + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRSaturation2 + ((int)effect.Parameters[1]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRSaturationEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.HDRAutoGamma:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRAutoGamma + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRAutoGamma2 + ((int)effect.Parameters[1]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRAutoGammaEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.HDRColorTemperature:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRColorTemperature + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRColorTemperature2 + ((int)effect.Parameters[1]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHDRColorTemperatureEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.Contrast:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetContrast + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetContrast2 + ((int)effect.Parameters[1]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetContrastEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.Luma:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetLuma + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetLuma2 + ((int)effect.Parameters[1]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetLumaEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.Brightness:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetBrightness + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetBrightness2 + ((int)effect.Parameters[1]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetBrightnessEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.Saturation:
							source += Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetSaturation + Environment.NewLine;
							break;
						case VFOpenCLEffectType.Hue:
							{
								// Hue, GammaSplit, GainSplit and GammaCorrection each splice only
								// Parameters[0] between an opening and an End fragment.
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHue + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetHueEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.GammaSplit:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGammaSplit + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGammaSplitEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.GainSplit:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGainSplit + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGainSplitEnd + GetNewLine();
								break;
							}
						case VFOpenCLEffectType.GammaCorrection:
							{
								source = source + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGammaCorrection + ((int)effect.Parameters[0]) + Resources.VFOpenCLProcessorPipelineResources.PipelineToffsetGammaCorrectionEnd + GetNewLine();
								break;
							}
					}
				}
			}

			return source;
		}

		/// <summary>
		/// Returns Environment.NewLine, which is "\r\n" on Windows and "\n" on Unix-like systems.
		/// The text built from it can therefore mix line endings with any resource text that has
		/// fixed endings.
		/// </summary>
		internal static object GetNewLine()
		{
			return Environment.NewLine;
		}
		/// <summary>
		/// Returns the constant true and has no inputs or side effects.
		/// </summary>
		internal static bool AlwaysTrue()
		{
			return true;
		}
		/// <summary>
		/// Returns the constant false and has no inputs or side effects.
		/// </summary>
		internal static bool AlwaysFalse()
		{
			return false;
		}
		/// <summary>
		/// Each argument is cast to string, so a non-string object throws InvalidCastException. A
		/// null argument passes the cast, and string.Concat treats it as empty.
		/// </summary>
		internal static object ConcatThreeParts(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}
	}
}
