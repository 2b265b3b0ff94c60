#region Using directives


using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.CommandInterface
{
    #region IResultBuilder interface

    /// <summary>
    /// Defines an interface for the construction of structured results of
    /// messages received from the device. There are instantiations which build the
    /// result less structured, comparable to a dictionary and highly structured,
    /// comparable to classed structures with members.
    /// </summary>
    interface IResultBuilder
    {
        /// <summary> Keeps all response tokens in an array until the access interface is used. </summary> 
        /// <returns> The array containing the tokens indexed by their identifier 
        /// (EDataIdentifier enumeration). </returns> 
        object GetResult();

        /// <summary> Fills the structured tokens in the result builder. </summary> 
        /// <param name="p_Id"> The identifier of the token. </param> 
        /// <param name="p_Token"> The token to assign. </param> 
        void Consolidate(EDataIdentifier p_Id, CToken p_Token);
    }

    #endregion
}
