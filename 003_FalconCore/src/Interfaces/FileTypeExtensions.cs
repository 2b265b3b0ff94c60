/*
 * Maps each FileType value to a description, a file extension and the filter strings built from
 * them, made of "description|pattern" pairs with an "Any" pair appended. FileFilter and
 * FileFilterForSave compose their strings from FileTypeDescription, FileTypeExtension and a
 * recursive FileFilter(FileType.Any) call. Each method throws on a value it has no case for.
 */
using System;

namespace Falcon.Core.Interfaces
{
    public static class FileTypeExtensions
    {
        /// <summary>
        /// For DXF this yields "DXF File (*.dxf)|*.dxf|Any (*.*)|*.*", which is the description,
        /// then the extension, then the Any pair from the recursive call. Job and TemplatePro share
        /// one open filter that lists three extensions under a single label.
        /// </summary>
        public static string FileFilter(this FileType type)
        {
            switch (type)
            {
                case FileType.Job:
                case FileType.TemplatePro:
                    return string.Format("{0} (*.{1}), (*.{2}), (*.{3})|*.{1};*.{2};*.{3}|{4}", FileTypeDescription(FileType.TemplatePro),
                                         FileTypeExtension(FileType.TemplatePro), FileTypeExtension(FileType.Falcon), FileTypeExtension(FileType.Json), FileFilter(FileType.Any));
                case FileType.DXF:
                case FileType.DWG:
                case FileType.PNG:
                    return string.Format("{0} (*.{1})|*.{1}|{2}", FileTypeDescription(type),
                        FileTypeExtension(type), FileFilter(FileType.Any));
                // Any ends the recursion because it appends no further pair.
                case FileType.Any:
                    return string.Format("{0} (*.{1})|*.{1}", FileTypeDescription(type),
                        FileTypeExtension(type));
                // ORD, a2020, Microvellum, Falcon and Json have extensions but no case here, so
                // asking for their filter throws.
                default:
                    throw new Exception(string.Format("Unknown file type '{0}'", type));
            }

        }
        /// <summary>
        /// Unlike FileFilter, Job and TemplatePro get only the single TemplatePro extension with no
        /// Any pair, so the save filter lists just that extension.
        /// </summary>
        public static string FileFilterForSave(this FileType type)
        {
            switch (type)
            {
                case FileType.Job:
                case FileType.TemplatePro:
                    return string.Format("{0} (*.{1})|*.{1}", FileTypeDescription(type), FileTypeExtension(FileType.TemplatePro));
                case FileType.DXF:
                case FileType.DWG:
                case FileType.PNG:
                    return string.Format("{0} (*.{1})|*.{1}|{2}", FileTypeDescription(type), FileTypeExtension(type), FileFilter(FileType.Any));
                case FileType.Any:
                    return string.Format("{0} (*.{1})|*.{1}", FileTypeDescription(type), FileTypeExtension(type));
                default:
                    throw new Exception(string.Format("Unknown file type '{0}'", type));
            }
            
        }

        public static string FileTypeDescription(this FileType type)
        {
            switch (type)
            {
                case FileType.DXF: return "DXF File";
                case FileType.DWG: return "DWG File";
                case FileType.Job:
                case FileType.TemplatePro: return "TemplatePro Job File";
                case FileType.PNG: return "Portable Network Graphics";
                case FileType.ORD: return "Cabinet Vision ORD File";
                case FileType.a2020: return "2020 Design Import File";
                case FileType.Microvellum: return "Microvellum Design Import File";
                case FileType.Any: return "Any";
                // Falcon and Json have no description, so FileFilter labels them with
                // TemplatePro's description instead of asking here.
                default:
                    throw new Exception(string.Format("Unknown file type '{0}'", type));
            }
            
        }
        public static string FileTypeExtension(this FileType type)
        {
            switch (type)
            {
                case FileType.DWG: return "dwg";
                case FileType.DXF: return "dxf";
                case FileType.TemplatePro: return "lptp";
                case FileType.Falcon: return "falcon";
                case FileType.Json: return "json";
                case FileType.PNG: return "png";
                case FileType.ORD: return "ord";
                // Some extensions contain a dot, so a pattern such as *.2020.xml matches only
                // names ending in that double suffix.
                case FileType.a2020: return "2020.xml";
                case FileType.Microvellum: return "Microvellum.xml";
                case FileType.Any: return "*";
                default:
                    throw new Exception(string.Format("Unknown file type '{0}'", type));
            }
        }
    }
}
