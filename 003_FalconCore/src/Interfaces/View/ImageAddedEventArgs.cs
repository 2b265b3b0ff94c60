/*
 * Event data carrying an added image as a raw byte array.
 */
using System;

namespace Falcon.Core.Interfaces.View
{
    public class ImageAddedEventArgs : EventArgs
    {
        public byte[] ImageData;
    }
}
