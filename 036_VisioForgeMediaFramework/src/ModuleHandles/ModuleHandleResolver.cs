/*
 * Resolves metadata tokens into runtime type and field handles, always against the first module of
 * this class's own assembly, which the static constructor captures once before any lookup.
 */
namespace ModuleHandles {
    using System;
    using System.Runtime.CompilerServices;

    internal class ModuleHandleResolver {
        /// <summary>
        /// Assigned only in the static constructor; both token lookups read it.
        /// </summary>
        internal static ModuleHandle ModuleRef;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token) {
            // A token that is not valid in that module makes the runtime throw.
            return ModuleRef.GetRuntimeTypeHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token) {
            return ModuleRef.GetRuntimeFieldHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleHandleResolver() {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleHandleResolver() {
                        // Index 0 is the first module that GetAssemblyModules returns for this
                        // assembly.
                        ModuleRef = ((System.Reflection.Module)((object[])GetAssemblyModules(typeof(ModuleHandleResolver).Assembly))[0]).ModuleHandle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyModules(object assembly) {
            // The Module[] comes back typed as object, so callers must cast it.
            return ((System.Reflection.Assembly)assembly).GetModules();
        }

    }
}
