/*
 * Pushes audio effect settings into filter entries held by eight per-stream effect collections:
 * Bv9JHJlWTR serves stream 0, and audioStreamEffects1 through audioStreamEffects7 serve streams 1
 * to 7. Each of the three public methods first calls
 * Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v with its own number and may return at once
 * depending on the result. A streamIndex from 0 to 7 picks one collection, -1 writes to all eight
 * in order, and any other value changes nothing. The filter entry is chosen by id and is written
 * only when id is below that collection's Filters_Count(). Each body runs inside a try with an
 * empty catch, so callers never see an exception and get no report of whether anything changed.
 */
using System;
using VisioForge.MediaFramework.Classes;
namespace VisioForge.Controls.VideoEdit{
    public sealed partial class VideoEditSlave : IDisposable {
        /// <summary>
        /// Stores separate and volume on the filter at position id for the chosen stream or
        /// streams, and volume is stored as given with no range check. For example, streamIndex 2
        /// and id 1, with audioStreamEffects2 holding three filters, sets both properties on filter
        /// 1 of that collection only. The same call with streamIndex 9 leaves every collection
        /// untouched.
        /// </summary>
        public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate) {

            // The method does nothing when this call, given 1056, returns true; each method passes
            // its own argument (1060 and 1064 below).
            if(Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1056))
                return;

            // Any exception raised in this block, whether from a lookup or a property setter, is
            // swallowed by the empty catch at the end of the method, and the call simply returns.
            try {
                // Negative values other than -1 match neither this branch nor the one below, so
                // they change nothing.
                if(streamIndex >= 0) {
                    int q = streamIndex;
                    // Values above 7 fall to the default branch and change nothing. The switch
                    // runs only for non-negative indexes, so -1 is handled by the branch further
                    // down.
                    switch(q) {
                    case 0:
                        // The guard bounds id only from above. With a Filters_Count() of 2, id 2
                        // is skipped, while a negative id still reaches Filters_Get, and any
                        // exception that results ends in the empty catch.
                        if(id < this.Bv9JHJlWTR.Filters_Count()) {
                            // Each property write does its own Filters_Get lookup by id.
                            this.Bv9JHJlWTR.Filters_Get(id).Amplify_Separate = separate;
                            this.Bv9JHJlWTR.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    case 1:
                        if(id < this.audioStreamEffects1.Filters_Count()) {
                            this.audioStreamEffects1.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects1.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    case 2:
                        if(id < this.audioStreamEffects2.Filters_Count()) {
                            this.audioStreamEffects2.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects2.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    case 3:
                        if(id < this.audioStreamEffects3.Filters_Count()) {
                            this.audioStreamEffects3.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects3.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    case 4:
                        if(id < this.audioStreamEffects4.Filters_Count()) {
                            this.audioStreamEffects4.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects4.Filters_Get(id).Amplify_Volume = volume;
                        }

                        break;
                    case 5:
                        if(id < this.audioStreamEffects5.Filters_Count()) {
                            this.audioStreamEffects5.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects5.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    case 6:
                        if(id < this.audioStreamEffects6.Filters_Count()) {
                            this.audioStreamEffects6.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects6.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    case 7:
                        if(id < this.audioStreamEffects7.Filters_Count()) {
                            this.audioStreamEffects7.Filters_Get(id).Amplify_Separate = separate;
                            this.audioStreamEffects7.Filters_Get(id).Amplify_Volume = volume;
                        }
                        break;
                    default:
                        break;
                    }
                    // Ends the call once the selected stream, if any, has been updated.
                    return;
                } else if(streamIndex == -1) {
                    // streamIndex -1 applies the same settings to every collection, stream 0 first
                    // and stream 7 last, each checked against its own Filters_Count(). For
                    // example, with id 1, stream 0 holding three filters and stream 1 holding
                    // none, the call updates stream 0, skips stream 1 and carries on with stream
                    // 2. If one write throws, the later streams stay unchanged while the earlier
                    // ones keep their new values.
                    if(id < this.Bv9JHJlWTR.Filters_Count()) {
                        this.Bv9JHJlWTR.Filters_Get(id).Amplify_Separate = separate;
                        this.Bv9JHJlWTR.Filters_Get(id).Amplify_Volume = volume;
                    }

                    // Stream 1 is checked independently of stream 0, so a skip above does not stop
                    // this write.
                    if(id < this.audioStreamEffects1.Filters_Count()) {
                        this.audioStreamEffects1.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects1.Filters_Get(id).Amplify_Volume = volume;
                    }

                    if(id < this.audioStreamEffects2.Filters_Count()) {
                        this.audioStreamEffects2.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects2.Filters_Get(id).Amplify_Volume = volume;
                    }

                    if(id < this.audioStreamEffects3.Filters_Count()) {
                        this.audioStreamEffects3.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects3.Filters_Get(id).Amplify_Volume = volume;
                    }

                    if(id < this.audioStreamEffects4.Filters_Count()) {
                        this.audioStreamEffects4.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects4.Filters_Get(id).Amplify_Volume = volume;
                    }

                    if(id < this.audioStreamEffects5.Filters_Count()) {
                        this.audioStreamEffects5.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects5.Filters_Get(id).Amplify_Volume = volume;
                    }

                    if(id < this.audioStreamEffects6.Filters_Count()) {
                        this.audioStreamEffects6.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects6.Filters_Get(id).Amplify_Volume = volume;
                    }

                    // This is the last collection in the broadcast, and no streamIndex below -1
                    // ever reaches any of these writes.
                    if(id < this.audioStreamEffects7.Filters_Count()) {
                        this.audioStreamEffects7.Filters_Get(id).Amplify_Separate = separate;
                        this.audioStreamEffects7.Filters_Get(id).Amplify_Volume = volume;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the same dispatch as Audio_Effects_Amplify but writes cutOffHigh, cutOffLow and
        /// separate to the chosen filter entry. The two cutoffs are stored as given: nothing here
        /// checks that cutOffLow is below cutOffHigh or that either is positive.
        /// </summary>
        public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate) {

            // This gate uses argument 1060, and a true result skips the method entirely.
            if(Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1060))
                return;

            // As above, the empty catch at the end of this method absorbs any failure from the
            // writes below.
            try {
                if(streamIndex >= 0) {
                    int n = streamIndex;
                    // Index 0 maps to Bv9JHJlWTR, and 1 to 7 map to audioStreamEffects1 through
                    // audioStreamEffects7; other non-negative values reach default.
                    switch(n) {
                    case 0:
                        // The three properties are written in this order: high cutoff, low cutoff,
                        // then separate. If a setter throws partway, the earlier values on this
                        // filter stay changed.
                        if(id < this.Bv9JHJlWTR.Filters_Count()) {
                            this.Bv9JHJlWTR.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.Bv9JHJlWTR.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.Bv9JHJlWTR.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 1:
                        if(id < this.audioStreamEffects1.Filters_Count()) {
                            this.audioStreamEffects1.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects1.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects1.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 2:
                        if(id < this.audioStreamEffects2.Filters_Count()) {
                            this.audioStreamEffects2.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects2.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects2.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 3:
                        if(id < this.audioStreamEffects3.Filters_Count()) {
                            this.audioStreamEffects3.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects3.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects3.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 4:
                        if(id < this.audioStreamEffects4.Filters_Count()) {
                            this.audioStreamEffects4.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects4.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects4.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 5:
                        if(id < this.audioStreamEffects5.Filters_Count()) {
                            this.audioStreamEffects5.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects5.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects5.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 6:
                        if(id < this.audioStreamEffects6.Filters_Count()) {
                            this.audioStreamEffects6.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects6.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects6.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    case 7:
                        if(id < this.audioStreamEffects7.Filters_Count()) {
                            this.audioStreamEffects7.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                            this.audioStreamEffects7.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                            this.audioStreamEffects7.Filters_Get(id).BandPass_Separate = separate;
                        }
                        break;
                    // An index such as 8 changes nothing and raises no error.
                    default:
                        break;
                    }
                    return;
                } else if(streamIndex == -1) {
                    // Broadcasts to all eight collections in stream order. A filter entry is
                    // updated wherever id is below that collection's count, so collections with
                    // different filter counts can end up partly updated for a large id. For
                    // example, id 4 reaches only the collections that hold at least five filters.
                    if(id < this.Bv9JHJlWTR.Filters_Count()) {
                        this.Bv9JHJlWTR.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.Bv9JHJlWTR.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.Bv9JHJlWTR.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects1.Filters_Count()) {
                        this.audioStreamEffects1.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects1.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects1.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects2.Filters_Count()) {
                        this.audioStreamEffects2.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects2.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects2.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects3.Filters_Count()) {
                        this.audioStreamEffects3.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects3.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects3.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects4.Filters_Count()) {
                        this.audioStreamEffects4.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects4.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects4.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects5.Filters_Count()) {
                        this.audioStreamEffects5.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects5.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects5.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects6.Filters_Count()) {
                        this.audioStreamEffects6.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects6.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects6.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if(id < this.audioStreamEffects7.Filters_Count()) {
                        this.audioStreamEffects7.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        this.audioStreamEffects7.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        this.audioStreamEffects7.Filters_Get(id).BandPass_Separate = separate;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores order as ChannelOrder_Order on the filter at position id for the chosen stream or
        /// streams, using the same stream dispatch as the two methods above. The order value is an
        /// int passed through without validation.
        /// </summary>
        public void Audio_Effects_ChannelOrder(int streamIndex, int id, int order) {

            // Here the condition is negated: with argument 1064, the method returns when the call
            // yields false, so the body runs only when it yields true.
            if(!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1064))
                return;

            // Failures below are silenced by the empty catch at the end, as in the other two
            // methods.
            try {
                if(streamIndex >= 0) {
                    int n = streamIndex;
                    // For instance, streamIndex 5 with id 0 sets the order only on the first
                    // filter of audioStreamEffects5, provided that collection holds at least one
                    // filter.
                    switch(n) {
                        case 0:
                            // Only one property is written per filter, so no filter is left
                            // half-updated here.
                            if(id < this.Bv9JHJlWTR.Filters_Count()) {
                                this.Bv9JHJlWTR.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 1:
                            if(id < this.audioStreamEffects1.Filters_Count()) {
                                this.audioStreamEffects1.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 2:
                            if(id < this.audioStreamEffects2.Filters_Count()) {
                                this.audioStreamEffects2.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 3:
                            if(id < this.audioStreamEffects3.Filters_Count()) {
                                this.audioStreamEffects3.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 4:
                            if(id < this.audioStreamEffects4.Filters_Count()) {
                                this.audioStreamEffects4.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 5:
                            if(id < this.audioStreamEffects5.Filters_Count()) {
                                this.audioStreamEffects5.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 6:
                            if(id < this.audioStreamEffects6.Filters_Count()) {
                                this.audioStreamEffects6.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        case 7:
                            if(id < this.audioStreamEffects7.Filters_Count()) {
                                this.audioStreamEffects7.Filters_Get(id).ChannelOrder_Order = order;
                            }
                            break;
                        // Non-negative indexes above 7 end the call with nothing changed.
                        default:
                            break;
                    }
                    return;
                } else if(streamIndex == -1) {
                    // streamIndex -1 sets the same order on every collection from stream 0 to
                    // stream 7, skipping any whose Filters_Count() is not above id. An exception
                    // in one collection stops the rest.
                    if(id < this.Bv9JHJlWTR.Filters_Count()) {
                        this.Bv9JHJlWTR.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if(id < this.audioStreamEffects1.Filters_Count()) {
                        this.audioStreamEffects1.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if(id < this.audioStreamEffects2.Filters_Count()) {
                        this.audioStreamEffects2.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if(id < this.audioStreamEffects3.Filters_Count()) {
                        this.audioStreamEffects3.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if(id < this.audioStreamEffects4.Filters_Count()) {
                        this.audioStreamEffects4.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if(id < this.audioStreamEffects5.Filters_Count()) {
                        this.audioStreamEffects5.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if(id < this.audioStreamEffects6.Filters_Count()) {
                        this.audioStreamEffects6.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    // This is the last collection in the broadcast. After it the method returns
                    // with no indication of how many collections were updated.
                    if(id < this.audioStreamEffects7.Filters_Count()) {
                        this.audioStreamEffects7.Filters_Get(id).ChannelOrder_Order = order;
                    }
                }
            }
            catch { }
        }

    }
}
