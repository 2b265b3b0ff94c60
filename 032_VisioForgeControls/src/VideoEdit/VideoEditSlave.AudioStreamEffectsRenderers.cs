/*
 * Routes up to eight audio streams, held in the slot fields audioOutPin0 to audioOutPin7, through
 * the shared filter graph engineFilterGraph. InsertAudioStreamEffects puts an effects filter after
 * each non-null slot pin and then swaps that slot's pin for the filter's output pin.
 * AddAudioStreamRenderers ends each non-null slot with a fresh audio renderer connected to
 * whatever pin the slot holds at that point. If the effects pass runs first, the renderers attach
 * to the effect outputs; otherwise they attach to the pins as found. Each slot is handled the same
 * way, through helpers or through direct calls on the filter objects.
 */
namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : System.IDisposable
    {
        /// <summary>
        /// Walks slots 0 to 7 in order, and each slot is independent of the others. Slot N uses its
        /// own effects object: Bv9JHJlWTR for slot 0 and audioStreamEffects1 to audioStreamEffects7
        /// for the rest. The first half of each init condition is checked before the second, so
        /// interface setup only runs on a filter that initialized in the graph.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InsertAudioStreamEffects()
        {
            // When this call with 1212 returns false, no slot is touched and every pin stays as it
            // was.
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1212))
                return;

            // On x64 the method logs through Cwrq9A2HZC and returns before any slot changes, so
            // the renderers later connect straight to the unprocessed pins.
            if (IsX64Build())
            {
                LogErrorMessage(Cwrq9A2HZC, "Audio effects not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            // A null slot has no stream to process and is skipped. The same check also guards the
            // renderer step for that slot.
            if (audioOutPin0 != null)
            {
                // The display name is set before Init, so the filter carries its numbered name,
                // "Audio Effects 1" for slot 0, when it joins the graph.
                Bv9JHJlWTR.Name = "Audio Effects 1";
                // The blocks differ only in which helpers set up the filter. Every block uses the
                // same graph, engineFilterGraph, for both setup and connection.
                if (Bv9JHJlWTR.Init(engineFilterGraph) && InitAudioEffectsIntf(Bv9JHJlWTR))
                {
                    // The filter list is filled before the input is connected, and the pin is
                    // swapped only after the connect call.
                    FillAudioEffectsFilterList(Bv9JHJlWTR);
                    ConnectFilterInput(Bv9JHJlWTR, engineFilterGraph, audioOutPin0, false, false, null);
                    // The old upstream pin is released only on the success path, just before the
                    // field is overwritten. If Init or interface setup fails, the slot keeps its
                    // original pin, and that stream still reaches its renderer without effects.
                    ReleasePinObject(audioOutPin0);
                    audioOutPin0 = null;
                    // The output pin is taken through an out parameter. If it comes back null,
                    // AddAudioStreamRenderers skips this slot.
                    Bv9JHJlWTR.GetOut(out audioOutPin0);
                }
            }

            if (audioOutPin1 != null)
            {
                // Slot 1 sets its name through the helper, while slot 0 assigned it directly.
                // Either way the name is set before Init.
                SetSimpleFilterName(audioStreamEffects1, "Audio Effects 2");
                if (audioStreamEffects1.Init(engineFilterGraph) && InitAudioEffectsIntf(audioStreamEffects1))
                {
                    FillAudioEffectsFilterList(audioStreamEffects1);
                    audioStreamEffects1.ConnectIn(engineFilterGraph, audioOutPin1, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    ReleasePinObject(audioOutPin1);
                    audioOutPin1 = null;
                    audioStreamEffects1.GetOut(out audioOutPin1);
                }
            }

            // Slot 2 initializes through the InitAudioEffectsInGraph helper and fills its list
            // with Filters_Fill. The slot is released with Marshal.ReleaseComObject, which lowers
            // the runtime-callable wrapper's reference count.
            if (audioOutPin2 != null)
            {
                audioStreamEffects2.Name = "Audio Effects 3";
                if (InitAudioEffectsInGraph(audioStreamEffects2, engineFilterGraph) && InitAudioEffectsIntf(audioStreamEffects2))
                {
                    audioStreamEffects2.Filters_Fill();
                    audioStreamEffects2.ConnectIn(engineFilterGraph, audioOutPin2, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(audioOutPin2);
                    audioOutPin2 = null;
                    audioStreamEffects2.GetOut(out audioOutPin2);
                }
            }

            // Slot 3 sets up its interface through the filter's own InitIntf rather than the
            // InitAudioEffectsIntf helper.
            if (audioOutPin3 != null)
            {
                SetSimpleFilterName(audioStreamEffects3, "Audio Effects 4");
                if (InitAudioEffectsInGraph(audioStreamEffects3, engineFilterGraph) && audioStreamEffects3.InitIntf())
                {
                    audioStreamEffects3.Filters_Fill();
                    ConnectFilterInput(audioStreamEffects3, engineFilterGraph, audioOutPin3, false, false, null);
                    ReleasePinObject(audioOutPin3);
                    audioOutPin3 = null;
                    audioStreamEffects3.GetOut(out audioOutPin3);
                }
            }

            // Slot 4 follows the same sequence: name, Init, interface, fill, connect, release,
            // then replace the pin with the output.
            if (audioOutPin4 != null)
            {
                SetSimpleFilterName(audioStreamEffects4, "Audio Effects 5");
                if (audioStreamEffects4.Init(engineFilterGraph) && audioStreamEffects4.InitIntf())
                {
                    FillAudioEffectsFilterList(audioStreamEffects4);
                    audioStreamEffects4.ConnectIn(engineFilterGraph, audioOutPin4, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    ReleasePinObject(audioOutPin4);
                    audioOutPin4 = null;
                    audioStreamEffects4.GetOut(out audioOutPin4);
                }
            }

            // Slot 6's object, audioStreamEffects5, serves audioOutPin5; the numeric suffixes of
            // the effects objects match the slot numbers.
            if (audioOutPin5 != null)
            {
                audioStreamEffects5.Name = "Audio Effects 6";
                if (InitAudioEffectsInGraph(audioStreamEffects5, engineFilterGraph) && audioStreamEffects5.InitIntf())
                {
                    audioStreamEffects5.Filters_Fill();
                    ConnectFilterInput(audioStreamEffects5, engineFilterGraph, audioOutPin5, false, false, null);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(audioOutPin5);
                    audioOutPin5 = null;
                    audioStreamEffects5.GetOut(out audioOutPin5);
                }
            }

            if (audioOutPin6 != null)
            {
                SetSimpleFilterName(audioStreamEffects6, "Audio Effects 7");
                if (audioStreamEffects6.Init(engineFilterGraph) && audioStreamEffects6.InitIntf())
                {
                    FillAudioEffectsFilterList(audioStreamEffects6);
                    audioStreamEffects6.ConnectIn(engineFilterGraph, audioOutPin6, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    ReleasePinObject(audioOutPin6);
                    audioOutPin6 = null;
                    audioStreamEffects6.GetOut(out audioOutPin6);
                }
            }

            // Last slot. After this block every slot holds either its effects output, its
            // untouched original pin, or null.
            if (audioOutPin7 != null)
            {
                audioStreamEffects7.Name = "Audio Effects 8";
                if (InitAudioEffectsInGraph(audioStreamEffects7, engineFilterGraph) && InitAudioEffectsIntf(audioStreamEffects7))
                {
                    audioStreamEffects7.Filters_Fill();
                    ConnectFilterInput(audioStreamEffects7, engineFilterGraph, audioOutPin7, false, false, null);
                    ReleasePinObject(audioOutPin7);
                    audioOutPin7 = null;
                    audioStreamEffects7.GetOut(out audioOutPin7);
                }
            }
        }

        /// <summary>
        /// Builds one renderer per non-null slot. Each renderer is a new DSAudioOutput named
        /// "Default DirectSound Device" and placed in DirectShow's audio renderer category before
        /// Init. Unlike the effects pass, the slot pins are not released or replaced here; they are
        /// only connected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddAudioStreamRenderers()
        {
            // This check has the opposite sense to the effects one: renderers are added only when
            // the call with 1216 returns false.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1216))
                return;

            if (audioOutPin0 != null)
            {
                // A renderer left from an earlier call is cleared and disposed first. This keeps
                // at most one renderer object per slot.
                if (audioRenderer0 != null)
                {
                    ClearOutputFilter(audioRenderer0);
                    audioRenderer0.Dispose();
                    audioRenderer0 = null;
                }

                // Name and category are both set before Init, because Init runs only after the
                // object is configured.
                audioRenderer0 = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                audioRenderer0.FilterName = "Default DirectSound Device";
                SetCategoryFilterCategory(audioRenderer0, DirectShowLib.FilterCategory.AudioRendererCategory);

                // If Init fails, the renderer stays in audioRenderer0 but is not connected, and
                // audioOutPin0 is left without a downstream filter.
                if (InitCategoryFilter(audioRenderer0, engineFilterGraph))
                {
                    InitAudioOutputIntf(audioRenderer0, engineFilterGraph);
                    // audioOutPin0 is the effects output when the effects pass succeeded for this
                    // slot, or the original pin otherwise.
                    audioRenderer0.ConnectIn(engineFilterGraph, audioOutPin0, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                }
            }

            if (audioOutPin1 != null)
            {
                if (audioRenderer1 != null)
                {
                    audioRenderer1.Clear();
                    audioRenderer1.Dispose();
                    audioRenderer1 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                output.FilterName = "Default DirectSound Device";
                SetCategoryFilterCategory(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                // The renderer is stored in the field before Init. A renderer whose Init failed is
                // therefore still cleared and disposed on the next call.
                audioRenderer1 = output;

                if (audioRenderer1.Init(engineFilterGraph))
                {
                    audioRenderer1.InitIntf(engineFilterGraph);
                    ConnectFilterInput(audioRenderer1, engineFilterGraph, audioOutPin1, false, false, null);
                }
            }

            if (audioOutPin2 != null)
            {
                if (audioRenderer2 != null)
                {
                    audioRenderer2.Clear();
                    audioRenderer2.Dispose();
                    audioRenderer2 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                output.FilterName = "Default DirectSound Device";
                // Slot 2 sets the category directly rather than through SetCategoryFilterCategory.
                output.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
                audioRenderer2 = output;

                if (audioRenderer2.Init(engineFilterGraph))
                {
                    InitAudioOutputIntf(audioRenderer2, engineFilterGraph);
                    ConnectFilterInput(audioRenderer2, engineFilterGraph, audioOutPin2, false, false, null);
                }
            }

            if (audioOutPin3 != null)
            {
                if (audioRenderer3 != null)
                {
                    audioRenderer3.Clear();
                    // From slot 3 on, old renderers are disposed through DisposeCategoryFilter
                    // rather than by calling Dispose directly.
                    DisposeCategoryFilter(audioRenderer3);
                    audioRenderer3 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                SetCategoryFilterName(output, "Default DirectSound Device");
                output.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
                audioRenderer3 = output;

                if (audioRenderer3.Init(engineFilterGraph))
                {
                    audioRenderer3.InitIntf(engineFilterGraph);
                    audioRenderer3.ConnectIn(engineFilterGraph, audioOutPin3, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                }
            }

            if (audioOutPin4 != null)
            {
                if (audioRenderer4 != null)
                {
                    audioRenderer4.Clear();
                    DisposeCategoryFilter(audioRenderer4);
                    audioRenderer4 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                output.FilterName = "Default DirectSound Device";
                SetCategoryFilterCategory(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                audioRenderer4 = output;

                // Slot 4 initializes through InitCategoryFilter, and, as with every slot, it
                // connects only if that returns true.
                if (InitCategoryFilter(audioRenderer4, engineFilterGraph))
                {
                    InitAudioOutputIntf(audioRenderer4, engineFilterGraph);
                    ConnectFilterInput(audioRenderer4, engineFilterGraph, audioOutPin4, false, false, null);
                }
            }

            if (audioOutPin5 != null)
            {
                if (audioRenderer5 != null)
                {
                    ClearOutputFilter(audioRenderer5);
                    DisposeCategoryFilter(audioRenderer5);
                    audioRenderer5 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                SetCategoryFilterName(output, "Default DirectSound Device");
                SetCategoryFilterCategory(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                audioRenderer5 = output;

                // Slot 5 sets both name and category through the helpers, then calls Init and
                // InitIntf directly on the renderer.
                if (audioRenderer5.Init(engineFilterGraph))
                {
                    audioRenderer5.InitIntf(engineFilterGraph);
                    audioRenderer5.ConnectIn(engineFilterGraph, audioOutPin5, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                }
            }

            if (audioOutPin6 != null)
            {
                if (audioRenderer6 != null)
                {
                    ClearOutputFilter(audioRenderer6);
                    DisposeCategoryFilter(audioRenderer6);
                    audioRenderer6 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                SetCategoryFilterName(output, "Default DirectSound Device");
                SetCategoryFilterCategory(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                audioRenderer6 = output;

                // Slot 6 pairs helper-based init with the renderer's own InitIntf before
                // connecting through ConnectFilterInput.
                if (InitCategoryFilter(audioRenderer6, engineFilterGraph))
                {
                    audioRenderer6.InitIntf(engineFilterGraph);
                    ConnectFilterInput(audioRenderer6, engineFilterGraph, audioOutPin6, false, false, null);
                }
            }

            // Last slot. Its pin may be null if slot 7's effects output came back null, in which
            // case no renderer is made.
            if (audioOutPin7 != null)
            {
                if (audioRenderer7 != null)
                {
                    audioRenderer7.Clear();
                    DisposeCategoryFilter(audioRenderer7);
                    audioRenderer7 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                SetCategoryFilterName(output, "Default DirectSound Device");
                output.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
                audioRenderer7 = output;

                if (InitCategoryFilter(audioRenderer7, engineFilterGraph))
                {
                    InitAudioOutputIntf(audioRenderer7, engineFilterGraph);
                    ConnectFilterInput(audioRenderer7, engineFilterGraph, audioOutPin7, false, false, null);
                }
            }
        }
    }
}
