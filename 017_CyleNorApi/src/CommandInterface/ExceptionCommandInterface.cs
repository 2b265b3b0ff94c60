/*
 * Carries the input text and a character location for a command-interface error, and at
 * construction logs two lines. One shows the input, and the one below puts a caret under the
 * character at that location.
 */
using System;
using System.Linq;
using System.Text;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.CommandInterface
{
    public class ExceptionCommandInterface : ExceptionError
    {
        #region fields

        private string _Input;
        private int _Location;

        #endregion

        #region properties

        public string Input
        {
            get
            {
                return _Input;
            }
        }

        public int Location
        {
            get
            {
                return _Location;
            }
        }

        #endregion

        public ExceptionCommandInterface(string input, int location)
        {
            _Input = input;
            _Location = location;
            // Builds one space per unit of location, so a location of 0 puts the caret under the
            // first input character.
            StringBuilder l_Sb = new StringBuilder(_Location + 2);
            for (int i = 0; i < _Location; i++)
            {
                l_Sb.Append(" ");
            }
            Logger.Error(String.Format("error in: {0}", _Input));
            // The ten spaces match the width of "error in: ", which lines the caret up with the
            // input; for input "pa 21:NaN" and location 9, the caret falls just past the last
            // character.
            Logger.Error(String.Format("          {0}^", l_Sb.ToString()));
        }
    }
}
