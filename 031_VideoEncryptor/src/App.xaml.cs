using System.Windows;

namespace VideoEncryptor
{
  public partial class App : Application
  {
  }
}
