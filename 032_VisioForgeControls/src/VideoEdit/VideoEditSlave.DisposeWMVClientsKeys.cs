/*
 * Tears down a VideoEditSlave's graph and the disposable members it holds, manages the address
 * access lists and client queries of the Windows Media network writer in networkWmvEncoder, and
 * validates hyphenated keys. The network methods each check networkWmvEncoder and then the
 * specific interface on it, and they turn a missing object or a non-zero HRESULT into false, 0 or
 * empty outputs instead of throwing. The four key validators share one pipeline: strip hyphens and
 * uppercase, verify the trailing checksum through IsKeyChecksumValid and ComputeKeyChecksum, parse
 * the first eight hex digits as a seed, then compare four two-digit fields against
 * ComputeCheckByte results built from that validator's own constants.
 */
namespace VisioForge.Controls.VideoEdit
{
    #region Using Directives

    using System;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Text;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    using VisioForge.Tools;

    using WindowsMediaLib;

    #endregion Using Directives

    /// <summary>
    /// VideoEdit slave class.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Methods

        /// <summary>
        /// Called to prepare the video edit for disposal.
        /// </summary>
        /// <param name="disposing">
        /// True if the object is being disposed.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DisposeInternal(bool disposing)
        {
            #region Dispose library

            // The graph is torn down before any of the members below are released, and this call
            // sits outside any try, so an exception from it propagates and skips every release
            // that follows.
            Destroy_Graph();

            // dispose library
            try
            {
                // Each member is released in its own try block with the exception swallowed, so
                // one failing Dispose does not stop the rest. The field is set to null only after
                // Dispose returns, so a later call finds null and skips it, while a member whose
                // Dispose threw keeps its reference.
                if (this.Bv9JHJlWTR != null)
                {
                    this.Bv9JHJlWTR.Dispose();
                    this.Bv9JHJlWTR = null;
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                // The seven audio stream effect slots follow the same release-and-null pattern,
                // handled in order from 1 to 7.
                if (this.audioStreamEffects1 != null)
                {
                    this.audioStreamEffects1.Dispose();
                    this.audioStreamEffects1 = null;
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                if (this.audioStreamEffects2 != null)
                {
                    this.audioStreamEffects2.Dispose();
                    this.audioStreamEffects2 = null;
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                if (this.audioStreamEffects3 != null)
                {
                    this.audioStreamEffects3.Dispose();
                    this.audioStreamEffects3 = null;
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                if (this.audioStreamEffects4 != null)
                {
                    this.audioStreamEffects4.Dispose();
                    this.audioStreamEffects4 = null;
                }
            }
            catch
            {
                // do nothing
            }            
            
            try
            {
                if (this.audioStreamEffects5 != null)
                {
                    this.audioStreamEffects5.Dispose();
                    this.audioStreamEffects5 = null;
                }
            }
            catch
            {
                // do nothing
            }            
            
            try
            {
                if (this.audioStreamEffects6 != null)
                {
                    this.audioStreamEffects6.Dispose();
                    this.audioStreamEffects6 = null;
                }
            }
            catch
            {
                // do nothing
            }            
            
            try
            {
                if (this.audioStreamEffects7 != null)
                {
                    this.audioStreamEffects7.Dispose();
                    this.audioStreamEffects7 = null;
                }
            }
            catch
            {
                // do nothing
            }

            // The frame event bitmap is released after the audio effects, again guarded separately
            // so a failure here does not block the worker below.
            try
            {
                if (this.frameEventBitmap != null)
                {
                    this.frameEventBitmap.Dispose();
                    this.frameEventBitmap = null;
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                // The graph event worker is released only after Destroy_Graph has already run at
                // the top of this method.
                if (this.graphEventWorker != null)
                {
                    this.graphEventWorker.Dispose();
                    this.graphEventWorker = null;
                }
            }
            catch
            {
                // do nothing
            }

            try
            {
                // The custom WMV profile is only dropped, not disposed, so releasing anything it
                // holds is left to the garbage collector.
                this.customWmvProfile = null;
            }
            catch
            {
                // do nothing
            }


            #endregion
        }

        #region wmv access, clients

        /// <summary>
        /// Addes the access item.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="blocked">if set to <c>true</c> [blocked].</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Network_Streaming_WMV_Access_AddItem(string ip, string mask, bool blocked)
        {
            // hr holds the HRESULT from the access call, and exactly 0 (S_OK) is the only value
            // treated as success below.
            int hr;

            if (this.networkWmvEncoder == null)
            {
                return false;
            }

            // The encoder can exist while its address access interface is null. In that case hr is
            // set to E_FAIL so the shared check below returns false instead of dereferencing null.
            if (this.networkWmvEncoder.dsWMAddressAccess2 != null)
            {
                // blocked selects the exclude list and otherwise the include list. ip and mask are
                // passed through as strings without any parsing here.
                if (blocked)
                {
                    hr = this.networkWmvEncoder.dsWMAddressAccess2.AddAccessEntryEx(WindowsMediaLib.AEType.Exclude, ip, mask);
                }
                else
                {
                    hr = this.networkWmvEncoder.dsWMAddressAccess2.AddAccessEntryEx(WindowsMediaLib.AEType.Include, ip, mask);
                }
            }
            else
            {
                hr = -2147467259; // E_FAIL error
            }

            // Only exactly 0 counts as success, so any other code, including S_FALSE (1), gives
            // false.
            if (hr == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the access item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="blocked">if set to <c>true</c> [blocked].</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Network_Streaming_WMV_Access_DeleteItem(int index, bool blocked)
        {
            int hr;

            if (this.networkWmvEncoder == null)
            {
                return false;
            }

            // As in AddItem, a missing access interface becomes E_FAIL, so the caller just sees
            // false.
            if (this.networkWmvEncoder.dsWMAddressAccess2 != null)
            {
                // index is a position within the list chosen by blocked, so the exclude and
                // include lists are indexed independently of each other.
                if (blocked)
                {
                    hr = this.networkWmvEncoder.dsWMAddressAccess2.RemoveAccessEntry(WindowsMediaLib.AEType.Exclude, index);
                }
                else
                {
                    hr = this.networkWmvEncoder.dsWMAddressAccess2.RemoveAccessEntry(WindowsMediaLib.AEType.Include, index);
                }
            }
            else
            {
                hr = -2147467259; // E_FAIL error
            }

            if (hr == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the count objects.
        /// </summary>
        /// <param name="blocked">if set to <c>true</c> [blocked].</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Network_Streaming_WMV_Access_GetCount(bool blocked)
        {
            int count;

            if (this.networkWmvEncoder == null)
            {
                return 0;
            }

            // Returns 0 both when there is no encoder and when it has no access interface, so a 0
            // result cannot tell those cases apart from an empty list.
            if (this.networkWmvEncoder.dsWMAddressAccess2 != null)
            {
                if (blocked)
                {
                    // The HRESULT of GetAccessEntryCount is discarded and count is returned as the
                    // call wrote it. There is no try block here, so an exception from the call
                    // reaches the caller.
                    this.networkWmvEncoder.dsWMAddressAccess2.GetAccessEntryCount(WindowsMediaLib.AEType.Exclude, out count);
                }
                else
                {
                    this.networkWmvEncoder.dsWMAddressAccess2.GetAccessEntryCount(WindowsMediaLib.AEType.Include, out count);
                }

                return count;
            }

            return 0;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Network_Streaming_WMV_Clients_GetCount()
        {
            WindowsMediaLib.IWMClientConnections2 pmc;
            // ret starts at 0 and is only overwritten after a successful GetClientCount, so every
            // failure path returns 0.
            int count = 0, ret = 0;

            if (this.networkWmvEncoder == null)
            {
                return 0;
            }

            try
            {
                if (this.networkWmvEncoder.dsWMWriterNetworkSink != null)
                {
                    // The network sink is cast with 'as' to the client connections interface. A
                    // sink that does not support it yields null, and the method then reports 0
                    // clients.
                    pmc = this.networkWmvEncoder.dsWMWriterNetworkSink as WindowsMediaLib.IWMClientConnections2;

                    if (pmc != null)
                    {
                        // The HRESULT is ignored and count is copied as the call left it. An
                        // exception from here is swallowed by the empty catch, so ret stays 0.
                        pmc.GetClientCount(out count);
                        ret = count;
                    }
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// Gets the info.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="port">The port.</param>
        /// <param name="networkAddress">The network address.</param>
        /// <param name="dnsName">Name of the DNS.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Network_Streaming_WMV_Clients_GetInfo(int index, out int port,
            out string networkAddress, out string dnsName)
        {
            // All three outputs are assigned first, so every early return and every swallowed
            // exception leaves port 0 and both strings empty.
            port = 0;
            networkAddress = string.Empty;
            dnsName = string.Empty;

            try
            {
                if (this.networkWmvEncoder == null)
                {
                    return;
                }

                if (this.networkWmvEncoder.dsWMWriterNetworkSink != null)
                {
                    WindowsMediaLib.IWMClientConnections2 pmc = this.networkWmvEncoder.dsWMWriterNetworkSink as WindowsMediaLib.IWMClientConnections2;
                    if (pmc != null)
                    {
                        int pdwBufferLength1 = 0;
                        int pdwBufferLength2 = 0;
                        int pdwBufferLength3 = 0;

                        // First pass of a two-call pattern: the three buffers are null, so the
                        // call only reports the lengths it needs through the three ref ints.
                        int result = pmc.GetClientInfo(index, null, ref pdwBufferLength1, null, ref pdwBufferLength2, null, ref pdwBufferLength3);

                        if (result == 0)
                        {
                            // Each StringBuilder is sized from the length reported by the first
                            // call, and the second call fills them. Judging by their use below,
                            // they hold the network address, the port as text and the DNS name.
                            StringBuilder name1 = new StringBuilder(pdwBufferLength1);
                            StringBuilder name2 = new StringBuilder(pdwBufferLength2);
                            StringBuilder name3 = new StringBuilder(pdwBufferLength3);

                            result = pmc.GetClientInfo(index, name1, ref pdwBufferLength1,
                                name2, ref pdwBufferLength2, name3, ref pdwBufferLength3);

                            // If the second call fails, the outputs keep the defaults set at the
                            // top.
                            if (result == 0)
                            {
                                string nw = name1.ToString();
                                string pr = name2.ToString();
                                string dns = name3.ToString();

                                networkAddress = nw;

                                try
                                {
                                    // The port arrives as text. A non-numeric value makes
                                    // Convert.ToInt32 throw, which is caught here, so port becomes
                                    // 0 while the address and DNS name are still returned.
                                    port = Convert.ToInt32(pr);
                                }
                                catch
                                {
                                    port = 0;
                                }

                                dnsName = dns;
                            }
                        }
                    }
                }
            }
            catch
            {
                // do nothing
            }
        }
        #endregion

        #endregion
        #region util functions

        /// <summary>
        /// Computes a check byte from the key value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte ComputeCheckByte(long type1, byte type2, byte type3, byte type4)
        {
            // Mixes two shifted copies of the seed into one byte. type2 is reduced to a shift of
            // 0–24 and type3 to a shift of 0–2. An even reduced type2 ORs type4 into the second
            // term, and an odd one ANDs it. Example from ValidateKeyType1's second field: 119 % 25
            // = 19 (odd, AND branch) and 242 % 3 = 2, giving ((seed >> 19) & 255) ^ ((seed >> 2) &
            // 121). The cast to byte then keeps only the low 8 bits.
            byte result;

            try
            {
                type2 = (byte)(type2 % 25);
                type3 = (byte)(type3 % 3);

                if ((type2 % 2) == 0)
                {
                    result = (byte)(((type1 >> type2) & 255) ^ ((type1 >> type3) | type4));
                    return result;
                }
                else
                {
                    result = (byte)(((type1 >> type2) & 255) ^ ((type1 >> type3) & type4));
                    return result;
                }
            }
            catch
            {
                // On any exception the check byte falls back to 0.
                result = 0;
                return result;
            }
        }

        /// <summary>
        /// Computes the checksum of a key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private static string ComputeKeyChecksum(string ipSum)
        {
            // A Fletcher-style running sum over the characters, with low starting at 175 and high
            // at 86. Each character is cast to byte, so only its low 8 bits count.
            int num;
            ushort sum;
            try
            {
                ushort high = 86;
                ushort low = 175;
                for (num = 0; num < ipSum.Length; num++)
                {
                    low += (byte)ipSum[num];
                    // low is at most 255 before the add and a byte adds at most 255, so one
                    // subtraction of 255 keeps it within 1–255. A value of exactly 255 stays 255
                    // and is not wrapped to 0. high is bounded the same way.
                    if (low > 255)
                    {
                        low -= 255;
                    }
                    high += low;
                    if (high > 255)
                    {
                        high -= 255;
                    }
                }
                // Packs high into the upper byte and low into the lower byte. Example for the
                // input "A" (65): low = 175 + 65 = 240, high = 86 + 240 = 326 − 255 = 71, sum = 71
                // × 256 + 240 = 0x47F0, returned as "47F0". A null input throws, and the catch
                // returns an empty string.
                sum = (ushort)((high << 8) + low);
                return sum.ToString("x4").ToUpperInvariant();
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Checks the checksum part of a key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private static bool IsKeyChecksumValid(string uuidKey)
        {
            string checksum;

            try
            {
                // Hyphens are removed and the text is uppercased so key formatting and letter case
                // do not matter. After that, exactly 24 hex characters must remain.
                string normalized = uuidKey.Replace("-", String.Empty).ToUpper(CultureInfo.InvariantCulture);

                if (normalized.Length != 24)
                {
                    return false;
                }

                // The last four characters (positions 20–23) are the stored checksum, and it is
                // computed over the first 20 characters only. Both sides are uppercase, so the
                // string compare is effectively case-insensitive.
                checksum = normalized.Substring(20, 4);
                normalized = normalized.Remove(20, 4);

                return (checksum == ComputeKeyChecksum(normalized));
            }
            catch
            {
                // A null key throws on Replace and ends up here as invalid.
                return false;
            }
        }

        /// <summary>
        /// Returns 0 when every check passes, 1 for a null or empty key, a failed checksum or any
        /// unexpected exception, and 3 when the seed does not parse or a check byte differs. Of the
        /// first 20 characters, 0–7 are the seed, and 10–11, 12–13, 16–17 and 18–19 are check
        /// bytes. Positions 8–9 and 14–15 are never compared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private static int ValidateKeyType1(string key)
        {
            try
            {
                if (!String.IsNullOrEmpty(key))
                {
                    if (IsKeyChecksumValid(key))
                    {
                        string normalized;
                        long seed;
                        normalized = key.Replace("-", String.Empty).ToUpper(CultureInfo.InvariantCulture);
                        try
                        {
                            // With base 16, Convert.ToInt32 accepts the "0x" prefix. Eight digits
                            // above 7FFFFFFF parse as a negative int, which sign-extends into the
                            // long, so right shifts of such a seed bring in 1 bits. Non-hex
                            // characters throw and give 3.
                            seed = Convert.ToInt32("0x" + normalized.Substring(0, 8), 16);
                        }
                        catch
                        {
                            return 3;
                        }

                        string part = normalized.Substring(10, 2);
                        // 19 % 25 = 19 is odd, so this uses the AND branch, and 154 % 3 = 1 gives
                        // a shift of 1 for the second term.
                        byte check = ComputeCheckByte(seed, 19, 154, 161);

                        // "X2" already produces uppercase hex, matching the uppercased key, so the
                        // extra ToUpper used on some checks does not change the comparison.
                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(12, 2);
                        // 119 reduces to a shift of 19 (odd, AND branch) and 242 to a shift of 2.
                        check = ComputeCheckByte(seed, 119, 242, 121);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(16, 2);
                        // 13 is odd, so this uses the AND branch, and 174 % 3 = 0 means the second
                        // term uses the unshifted seed.
                        check = ComputeCheckByte(seed, 13, 174, 211);

                        if (part != check.ToString("X2").ToUpper(CultureInfo.InvariantCulture))
                        {
                            return 3;
                        }

                        part = normalized.Substring(18, 2);
                        // A reduced type2 of 1 is odd (AND branch), and 131 % 3 = 2.
                        check = ComputeCheckByte(seed, 1, 131, 127);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        return 0;
                    }
                }
                return 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Same layout and return codes as ValidateKeyType1, but each of the four check bytes uses
        /// a different constant set. The fourth argument stays 161, 121, 211 and 127 across all
        /// four validators.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private static int ValidateKeyType2(string key)
        {
            try
            {
                if (!String.IsNullOrEmpty(key))
                {
                    if (IsKeyChecksumValid(key))
                    {
                        string normalized;
                        long seed;
                        normalized = key.Replace("-", String.Empty).ToUpper(CultureInfo.InvariantCulture);
                        try
                        {
                            seed = Convert.ToInt32("0x" + normalized.Substring(0, 8), 16);
                        }
                        catch
                        {
                            return 3;
                        }

                        string part = normalized.Substring(10, 2);
                        // 1 % 25 = 1 is odd (AND branch), and 155 % 3 = 2.
                        byte check = ComputeCheckByte(seed, 1, 155, 161);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(12, 2);
                        // 151 % 25 = 1 (odd, AND branch), and 22 % 3 = 1.
                        check = ComputeCheckByte(seed, 151, 22, 121);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(16, 2);
                        // 131 % 25 = 6 is even, so this field uses the OR branch, with 154 % 3 =
                        // 1.
                        check = ComputeCheckByte(seed, 131, 154, 211);

                        if (part != check.ToString("X2").ToUpper(CultureInfo.InvariantCulture))
                        {
                            return 3;
                        }

                        part = normalized.Substring(18, 2);
                        // 15 is odd (AND branch), and 13 % 3 = 1.
                        check = ComputeCheckByte(seed, 15, 13, 127);


                        if (part != check.ToString("X2").ToUpper(CultureInfo.InvariantCulture))
                        {
                            return 3;
                        }
                        return 0;
                    }
                }
                return 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Same pipeline and return codes again, with this validator's own shift constants for the
        /// four check bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private static int ValidateKeyType3(string key)
        {
            try
            {
                if (!String.IsNullOrEmpty(key))
                {
                    if (IsKeyChecksumValid(key))
                    {
                        string normalized;
                        long seed;
                        normalized = key.Replace("-", String.Empty).ToUpper(CultureInfo.InvariantCulture);
                        try
                        {
                            seed = Convert.ToInt32("0x" + normalized.Substring(0, 8), 16);
                        }
                        catch
                        {
                            return 3;
                        }

                        string part = normalized.Substring(10, 2);
                        // 124 % 25 = 24 is even (OR branch), and 15 % 3 = 0 leaves the second term
                        // unshifted.
                        byte check = ComputeCheckByte(seed, 124, 15, 161);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(12, 2);
                        // 141 % 25 = 16 is even (OR branch), and 22 % 3 = 1.
                        check = ComputeCheckByte(seed, 141, 22, 121);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(16, 2);
                        // 131 % 25 = 6 is even (OR branch), and 41 % 3 = 2.
                        check = ComputeCheckByte(seed, 131, 41, 211);

                        if (part != check.ToString("X2").ToUpper(CultureInfo.InvariantCulture))
                        {
                            return 3;
                        }

                        part = normalized.Substring(18, 2);
                        // 149 % 25 = 24 is even (OR branch), and 143 % 3 = 2.
                        check = ComputeCheckByte(seed, 149, 143, 127);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }
                        return 0;
                    }
                }
                return 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Same pipeline and return codes as the other three validators. Only the shift constants
        /// passed to ComputeCheckByte differ.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private static int ValidateKeyType4(string key)
        {
            try
            {
                if (!String.IsNullOrEmpty(key))
                {
                    if (IsKeyChecksumValid(key))
                    {
                        string normalized;
                        long seed;
                        normalized = key.Replace("-", String.Empty).ToUpper(CultureInfo.InvariantCulture);
                        try
                        {
                            seed = Convert.ToInt32("0x" + normalized.Substring(0, 8), 16);
                        }
                        catch
                        {
                            return 3;
                        }

                        string part = normalized.Substring(10, 2);
                        // 12 is even (OR branch), and 145 % 3 = 1.
                        byte check = ComputeCheckByte(seed, 12, 145, 161);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(12, 2);
                        // 121 % 25 = 21 is odd (AND branch), and 242 % 3 = 2.
                        check = ComputeCheckByte(seed, 121, 242, 121);

                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        part = normalized.Substring(16, 2);
                        // 141 % 25 = 16 is even (OR branch), and 11 % 3 = 2.
                        check = ComputeCheckByte(seed, 141, 11, 211);

                        if (part != check.ToString("X2").ToUpper(CultureInfo.InvariantCulture))
                        {
                            return 3;
                        }

                        part = normalized.Substring(18, 2);
                        // 19 is odd (AND branch), and 143 % 3 = 2.
                        check = ComputeCheckByte(seed, 19, 143, 127);


                        if (part != check.ToString("X2"))
                        {
                            return 3;
                        }

                        return 0;
                    }
                }
                return 1;
            }
            catch
            {
                // An unexpected exception anywhere in validation is reported as 1, the same code
                // as an empty key or a bad checksum.
                return 1;
            }
        }
        
        #endregion
    }
}
