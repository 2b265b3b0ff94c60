namespace VisioForge.MediaFramework.Classes
{
    using System;

    /// <summary>
    /// Class DSBaseFilter.
    /// </summary>
    public partial class DSBaseFilter : DSSimpleBaseFilter, IDisposable
    {
        /// <summary>
        /// Filter disposed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSBaseFilter"/> class.
        /// </summary>
        public DSBaseFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSBaseFilter"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public DSBaseFilter(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DSBaseFilter" /> class.
        /// </summary>
        ~DSBaseFilter()
        {
            // Finalization runs the same path as Dispose, but Clear(null) leaves a locally loaded
            // module handle in place. Errors are only logged, because an exception escaping a
            // finalizer ends the process.
            try
            {
                // Do not re-create Dispose clean-up code here.
                // Calling Dispose(false) is optimal in terms of
                // readability and maintainability.
                this.Dispose(false);
            }
            catch (Exception e)
            {
                this.Logger?.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                this.Logger?.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    // Clear is virtual, so derived filters release their own resources here. The
                    // null cache keeps any module handle for ClearDLLHandle or ClearDLLCache. The
                    // disposing flag changes nothing.
                    this.Clear(null);

                    // Set only after Clear returns, so later calls are no-ops. If Clear throws,
                    // the flag stays false and the next call tries again.
                    this.disposed = true;
                }
            }
            catch (Exception e)
            {
                this.Logger?.Error(e.Message, e);
            }
        }
    }
}
