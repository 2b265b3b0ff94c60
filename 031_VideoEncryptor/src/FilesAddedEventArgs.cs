/*
 * Event data holding a list of file paths; the list reference is stored as given.
 */
using System;
using System.Collections.Generic;

namespace VideoEncryptor
{
  public class FilesAddedEventArgs : EventArgs
  {

    public List<string> Files { get; private set; }

    public FilesAddedEventArgs(List<string> files)
    {
      this.Files = files;
    }
  }
}
