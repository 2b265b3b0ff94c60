namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the editor's Slave calls on the CUDA H.264 encoder under its own names: Configure (after Init, in place
    /// of InitIntf), the DRM password (the encryption password) and a Clear without a DLL cache.
    /// </summary>
    public partial class DSH264CUDAEncoder
    {
        public string DRMPassword { get => this.Encryption_Password; set => this.Encryption_Password = value; }

        public bool Configure() => this.InitIntf();

        public void Clear() => this.Clear(null);
    }
}
