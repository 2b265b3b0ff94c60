/*
 * Validates and decodes the single parameter of an image-snap command into an image resolution
 * when the command is built. The base constructor runs first with the raw tokens, and then the
 * checks here reject a wrong command kind, a wrong parameter count, a non-string token or an
 * unknown resolution letter. Each rejection throws with location 0, so the logged caret points at
 * the start of the input.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;
using System;
using System.Collections.Generic;

namespace CyleNor.Api.CommandInterface
{
    internal abstract class CCmdImageSnap : CCmd
    {
        /// <summary>
        /// Set once in the constructor; an instance whose construction did not throw always holds
        /// one of the five mapped resolutions.
        /// </summary>
        private ImageResolution _ImageResolution;

        public ImageResolution ImageResolution
        {
            get
            {
                return _ImageResolution;
            }
        }

        public CCmdImageSnap(string p_CommandStr, ECommand p_Command, List<CToken> p_Params)
            : base(p_CommandStr, p_Command, p_Params)
        {
            if(p_Command != ECommand.ImageSnap)
            {
                throw new ExceptionCommandInterface(p_CommandStr, 0);
            }
            if(p_Params.Count != 1)
            {
                throw new ExceptionCommandInterface(p_Params.ToString(), 0);
            }
            CToken l_token = p_Params[0];
            if(l_token.Kind != ETokenKind.String)
            {
                throw new ExceptionCommandInterface(p_Params.ToString(), 0);
            }
            // The match is exact and case-sensitive, so "v" or "V " falls through to the final
            // throw.
            if(l_token.GetStringValue().Equals("V"))
            {
                _ImageResolution = ImageResolution.ViewFinder;
            }
            else if(l_token.GetStringValue().Equals("L"))
            {
                _ImageResolution = HardwareInterface.ImageResolution.Low;
            }
            else if(l_token.GetStringValue().Equals("N"))
            {
                _ImageResolution = HardwareInterface.ImageResolution.Normal;
            }
            else if(l_token.GetStringValue().Equals("H"))
            {
                _ImageResolution = HardwareInterface.ImageResolution.High;
            }
            else if(l_token.GetStringValue().Equals("M"))
            {
                _ImageResolution = HardwareInterface.ImageResolution.Mega;
            }
            else
            {
                throw new ExceptionCommandInterface(p_Params.ToString(),0);
            }
        }
    }
}
