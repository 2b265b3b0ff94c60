/*
 * Splits one line of protocol text into tokens: command words, integers, reals, '#'-prefixed
 * strings, '@E' error codes, '!' acknowledgements, ':' separators and a terminator. _Index is the
 * read position shared by every scanning method; each one starts at the current character and
 * leaves _Index just after what it consumed. GetToken keeps one token of lookahead in _NextToken,
 * so the parser can peek with NextToken before advancing. Reset must be called before lexing a new
 * input, because the position and both tokens carry over between calls.
 */
using System;
using System.Globalization;
using System.Linq;

namespace CyleNor.Api.CommandInterface
{
    internal class CLexer
    {
        private CToken _CurrToken;
        private CToken _NextToken;
        private int _Index;

        public CToken CurrToken { get { return _CurrToken; } }
        public CToken NextToken { get { return _NextToken; } }
        public int Index { get { return _Index; } }

        /// <summary>
        /// On the first call after Reset both tokens are null, so the lookahead is primed first.
        /// Once the lookahead is a terminator it is no longer advanced, so further calls keep
        /// returning the terminator instead of reading past the end.
        /// </summary>
        public CToken GetToken(string p_Input)
        {
            if (_CurrToken == null && _NextToken == null)
                _NextToken = this.GetNextToken(p_Input);

            _CurrToken = _NextToken;

            if (_NextToken.Kind != ETokenKind.trm)
                _NextToken = GetNextToken(p_Input);

            return _CurrToken;
        }

        public void Reset()
        {
            _CurrToken = null;
            _NextToken = null;
            _Index = 0;
        }

        private CToken GetNextToken(string p_Input)
        {
            CToken tok;

            if (_Index < p_Input.Length)
            {
                char c;

                // Skips whitespace. If the input ends in whitespace, c still holds that character
                // when the loop stops, and the switch maps a trailing space or carriage return to
                // a terminator.
                do
                {
                    c = p_Input[_Index];
                    if (char.IsWhiteSpace(c)) _Index++;
                }
                while (_Index < p_Input.Length && (char.IsWhiteSpace(c)));

                switch (c)
                {
                    case '\r':
                    case ' ':
                        tok = new CToken(ETokenKind.trm, '\r', _Index);
                        break;
                    case '!':
                        _Index++;
                        tok = new CToken(ETokenKind.ok, c, _Index);
                        break;
                    case ':':
                        _Index++;
                        tok = new CToken(ETokenKind.sep, c, _Index);
                        break;
                    // A string runs from '#' to the end of the input, spaces included, so "#ab cd"
                    // yields the value "ab cd" and must be the last token.
                    case '#':
                        string val = String(p_Input);
                        tok = new CToken(ETokenKind.str, val, _Index + 1);
                        break;
                    case '@':
                        int code = Error(p_Input);
                        tok = new CToken(ETokenKind.error, code, _Index + 2);
                        break;
                    default:
                        if (char.IsLetter(c))
                            tok = Command(p_Input);
                        else if (char.IsNumber(c) || c.Equals('+') || c.Equals('-'))
                            tok = Number(p_Input);
                        else
                            throw new ExceptionCommandInterface(p_Input, _Index);
                        break;
                }
            }
            else
                tok = new CToken(ETokenKind.trm, '\r', _Index);

            return tok;
        }

        /// <summary>
        /// Collects characters up to whitespace or ':' without consuming the stop character; a '.'
        /// anywhere makes the token a real. For "12:3.5" the first call yields integer 12 and
        /// leaves ':' for the next token, then "3.5" becomes real 3.5. Reals are parsed with the
        /// invariant culture, so a comma is never taken as the decimal mark.
        /// </summary>
        private CToken Number(string p_Input)
        {
            string buf = string.Empty;

            char c;
            do
            {
                c = p_Input[_Index];

                if (!char.IsWhiteSpace(c) && !c.Equals(':'))
                {
                    buf += c;
                    _Index++;
                }
            }
            while (_Index < p_Input.Length && (!char.IsWhiteSpace(c) && !c.Equals(':')));

            if (buf.Contains("."))
                return new CToken(ETokenKind.real, Real(buf), _Index);
            else
                return new CToken(ETokenKind.integer, Integer(buf), _Index);
        }

        private int Integer(string p_Input)
        {
            return int.Parse(p_Input);
        }

        private double Real(string p_Input)
        {
            return double.Parse(p_Input, CultureInfo.InvariantCulture);
        }

        private string String(string p_Input)
        {
            string ret = string.Empty;
            
            if (p_Input[_Index] != '#' || (1 > p_Input.Length - _Index))
                throw new ExceptionCommandInterface(p_Input, _Index);

            _Index++;
            
            ret = p_Input.Substring(_Index, p_Input.Length - _Index);

            _Index += ret.Length;

            return ret;
        }

        /// <summary>
        /// Reads a letter followed by letters or digits until whitespace or ':'; any other
        /// character, such as '.', throws at its position.
        /// </summary>
        private CToken Command(string p_Input)
        {
            string ret = string.Empty;
            
            char c = p_Input[_Index];
            if (!char.IsLetter(c))
                throw new ExceptionCommandInterface(p_Input, _Index);

            ret += c;
            _Index++;

            //Check if command has aditional letters.
            while ((_Index < p_Input.Length) && !char.IsWhiteSpace(c) && c != ':')
            {
                c = p_Input[_Index];

                if (char.IsLetterOrDigit(c))
                {
                    ret += c;
                    _Index++;
                }
                else if (!char.IsWhiteSpace(c) && c != ':')
                    throw new ExceptionCommandInterface(p_Input, _Index);
            }

            return new CToken(ETokenKind.cmd, ret, _Index + ret.Length);
        }

        private byte[] Bytes(string p_Input)
        {
            return null;
        }

        private int Error(string p_Input)
        {
            string ret = string.Empty;

            if (p_Input[_Index] != '@' || (3 > p_Input.Length - _Index))
                throw new ExceptionCommandInterface(p_Input, _Index);

            _Index++;

            if (p_Input[_Index] != 'E' || (2 > p_Input.Length - _Index))
                throw new ExceptionCommandInterface(p_Input, _Index);

            _Index++;

            char c;
            do
            {
                c = p_Input[_Index];
                if (char.IsDigit(c))
                {
                    ret += c;
                    _Index++;
                }
            } while (_Index < p_Input.Length && char.IsDigit(c));

            if (ret.Length == 0)
                throw new ExceptionCommandInterface(p_Input, _Index);

            return int.Parse(ret);
        }
    }
}
