namespace VisioForge.MediaFramework.CV
{
    #region References

    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using VisioForge.Types;

    #endregion

    /// <summary>
    /// Provides OpenCV helper
    /// </summary>
    public static class CVHelper
    {
        #region Methods
        
        /// <summary>
        /// Converts array of the CVFaces to the VisioForge.Types.CVFace[]
        /// </summary>
        /// <param name="faces">array of the CVFaces</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static CVFace[] ToArray(this CVFacesU faces)
        {
            int i;
            List<CVFace> result;

            result = new List<CVFace>();
            // Only the first Count faces are read, so Faces must have at least Count entries; a
            // count of zero yields an empty array.
            for (i = 0; i < faces.Count; i++)
            {
                CVFace face = new CVFace();
                face.Position = faces.Faces[i].Position;
                // Only the first two eyes are copied, so the source face must hold at least two
                // entries in Eyes.
                for (int j = 0; j < 2; j++)
                {
                    face.Eyes.Add(faces.Faces[i].Eyes[j]);
                }

                face.Mouth = faces.Faces[i].Mouth;
                face.Nose = faces.Faces[i].Nose;
                result.Add(face);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Converts CVPedestrians structure the to array of the <see cref="VisioForge.Types.VFRect"/>
        /// </summary>
        /// <param name="items">Items to convert</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static VFRect[] ToArray(this CVPedestriansU items)
        {
            List<VFRect> result;
            int i;

            result = new List<VFRect>();
            // ItemsCount, not the length of Items, bounds the copy, so Items must hold at least
            // that many rectangles.
            for (i = 0; i < items.ItemsCount; i++)
            {
                result.Add(items.Items[i]);
            }

            return result.ToArray();
        }
        #endregion
    }
}
