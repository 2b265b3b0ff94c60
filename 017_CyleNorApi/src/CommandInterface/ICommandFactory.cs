#region Using directives

using System;
using System.Collections.Generic;

using CyleNor.Api.Logging;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.CommandInterface
{
    #region ICommandFactory interface

    /// <summary> 
    /// This interface makes the abstract CyleNor command objects accessible.
    /// </summary>
    interface ICommandFactory
    {
        #region Methods

        /// <summary> Create a command object based on the part of the CyleNor protocol 
        /// syntax passed to the method. </summary> 
        /// <param name="p_CommandStr"> Defines the CyleNor command. </param> 
        /// <returns> The resulting command object, otherwise null. </returns> 
        CCmd Create(string p_CommandStr);

        /// <summary> Create a command object based on the part of the CyleNor protocol 
        /// syntax passed to the method. </summary> 
        /// <param name="p_CommandStr"> Defines the CyleNor command. </param> 
        /// <param name="p_Params"> Some Tokens which can be used as Command parameters. </param> 
        /// <returns> The resulting command object, otherwise null. </returns> 
        CCmd Create(string p_CommandStr, List<CToken> p_Params);

        /// <summary> Create a command object based on the part of the CyleNor protocol 
        /// syntax passed to the method. </summary> 
        /// <param name="p_CommandStr"> Defines the CyleNor command. </param> 
        /// <param name="p_Params"> Tokens keyed by their data identifier. </param> 
        /// <returns> The resulting command object, otherwise null. </returns> 
        CCmd Create(string p_CommandStr, Dictionary<EDataIdentifier, CToken> p_Params);

        /// <summary> Create a command object based on the part of the CyleNor protocol 
        /// syntax passed to the method. </summary> 
        /// <param name="p_CommandStr"> Defines the CyleNor command. </param> 
        /// <param name="p_Param"> String containing Params separated by GSI::EToken::sep. </param> 
        /// <returns> The resulting command object, otherwise null. </returns> 
        CCmd Create(string p_CommandStr, string p_Param);
        #endregion
    }

    #endregion
}
