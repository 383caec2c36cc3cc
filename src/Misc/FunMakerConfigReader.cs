/*
 * Parses a plain-text `key: value` format and writes the values into the FunMakerConfig passed to
 * the constructor. Read turns the text into a char array, and DataToWorld runs BuildWorld.
 * BuildWorld loops over top-level identifier keys and hands each one to a section parser (single
 * interval, speed treatment arguments, per-level interval lists, treatment matrix) or to
 * ParseSimplePair for plain numbers. All parsers share one position index passed by ref: LookAhead
 * skips whitespace and comments and returns the next token without consuming it, and the caller
 * adds the token's Length to pos to accept it. Parsing stops with false at the first mismatch, and
 * config fields written before that point keep their new values.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Each Read call parses from index 0 into the same config object, so scalar fields are
    /// overwritten while treatment matrix rows are appended after rows already in the list.
    /// </summary>
    public class FunMakerConfigReader
    {
        #region Public interface
        /// <summary>
        /// This class assigns only NO_ERROR and UNEXPECTED_DATA_AFTER_WORLD to ErrorCode.
        /// </summary>
        public enum RaceWorldParseError
        {
            NO_ERROR = 0,
            INVALID_ESCAPE,
			SYNTAX_ERROR,
            UNSUPPORTED_ENCODING,
            UNEXPECTED_DATA_AFTER_WORLD,
        }

        /// <summary>
        /// Reset to NO_ERROR at the start of each DataToWorld call; read it after Read or
        /// ReadAndReadError returns.
        /// </summary>
        public RaceWorldParseError ErrorCode;
        #endregion

		#region internal types

		/// <summary>
		/// A lexical token: its kind plus the span it covers in the char array. Length is what
		/// callers add to pos to consume it, so the zero-length EndOfInput and InvalidToken never
		/// move the parser forward. Text is set only for identifiers and strings; the numeric
		/// payload sits in numInt or numReal depending on Type.
		/// </summary>
		public struct Token
		{
			/// <summary>
			/// NextToken never produces PLUS, MINUS, SHARP or EQUAL; ParseSpeedTreatmentMatrix
			/// assigns them to the identifier tokens d, u, n and z before mapping them to speed
			/// treatments.
			/// </summary>
			public enum TokenType
			{
				OBJECT_BEGIN,
				OBJECT_END,
				ARRAY_BEGIN,
				ARRAY_END,
                L_PAREN,
                R_PAREN,
				ID,
				STRING,
				NUM_INT,
				NUM_REAL,
				BOOL_TRUE,
				BOOL_FALSE,
				NULL_TOKEN,
				COMMA,
				COLON,
				EQUAL,
				PLUS,
				MINUS,
				SHARP,
				/// <summary>
				/// Two-char arrow token, read when a '-' or a digit is directly followed by '&gt;',
				/// as in '-&gt;'.
				/// </summary>
				TO,
			    NEWLINE,
				/// <summary>
				/// Returned when pos reaches the end of the array or lands on a '\0' char.
				/// </summary>
				END_OF_INPUT,
				INVALID_TOKEN,
			}

			public TokenType Type;
			/// <summary>
			/// Index of the token's first char in the input array; EndOfInput and InvalidToken
			/// carry 0.
			/// </summary>
			public int Begin;
			/// <summary>
			/// For a string this is the raw span including both quotes and escape sequences: the
			/// five input chars quote, a, backslash, n, quote give Length 5, while Text holds two
			/// chars.
			/// </summary>
			public int Length;
			private int numInt;
			private float numReal;

			public string Text;

			/// <summary>
			/// The numeric payloads and Text start empty; the factory methods below set the payload
			/// only after Type is fixed.
			/// </summary>
			public Token(TokenType t, int begin, int lenght)
			{
				Type = t;
				Begin = begin;
				Length = lenght;
				numInt = 0;
				numReal = 0.0f;
				Text = null;
			}

			/// <summary>
			/// The type check only logs through Debug.LogError; the access still goes ahead and
			/// returns whatever is stored, which is 0 unless it was set.
			/// </summary>
			public int NumInt
			{
				get
				{
					if (Type != TokenType.NUM_INT)
						Debug.LogError("Should not access the NumInt property of a token without type NUM_INT.");
					return numInt;
				}
				set
				{
					if (Type != TokenType.NUM_INT)
						Debug.LogError("Should not access the NumInt property of a token without type NUM_INT.");
					numInt = value;
				}
			}

			/// <summary>
			/// Same logging-only guard as NumInt, keyed on NUM_REAL.
			/// </summary>
			public float NumReal
			{
				get
				{
					if (Type != TokenType.NUM_REAL)
						Debug.LogError("Should not access the NumReal property of a token without type NUM_REAL.");
					return numReal;
				}
				set
				{
					if (Type != TokenType.NUM_REAL)
						Debug.LogError("Should not access the NumReal property of a token without type NUM_REAL.");
					numReal = value;
				}
			}

            public bool IsNumber()
            {
                return Type == TokenType.NUM_INT || Type == TokenType.NUM_REAL;
            }

            public bool IsInt()
            {
                return Type == TokenType.NUM_INT;
            }

            public bool IsReal()
            {
                return Type == TokenType.NUM_REAL;
            }

            /// <summary>
            /// Gives a float for either number kind, so parsers accept 3 and 3.5 alike. A NUM_INT
            /// converts, e.g. 3 becomes 3.0f, and any non-number type yields 0.
            /// </summary>
            public float RealValue
            {
                get
                {
                    if (Type == TokenType.NUM_INT)
                    {
                        return NumInt;
                    }
                    else if (Type == TokenType.NUM_REAL)
                    {
                        return NumReal;
                    }
                    return 0.0f;
                }
            }

			// static methods for generating special tokens
			public static Token EndOfInput { get { return new Token(TokenType.END_OF_INPUT, 0, 0); } }
			public static Token InvalidToken { get { return new Token(TokenType.INVALID_TOKEN, 0, 0); } }

			public static Token IdentifierToken(int begin, int length)
			{
				return new Token(TokenType.ID, begin, length);
			}

			public static Token StringToken(int begin, int length)
			{
				return new Token(TokenType.STRING, begin, length);
			}

			/// <summary>
			/// The object initializer runs after the constructor has set Type to NUM_REAL, so the
			/// NumReal setter's check passes without logging.
			/// </summary>
			public static Token NumberToken(int begin, int length, float num)
			{
				return new Token(TokenType.NUM_REAL, begin, length) { NumReal = num };
			}

			public static Token NumberToken(int begin, int length, int num)
			{
				return new Token(TokenType.NUM_INT, begin, length) { NumInt = num };
			}
		}

        /// <summary>
        /// Holds the five values of one slow_down or speed_up section; BuildWorld copies them into
        /// the matching FunMakerConfig fields. SpeedDelta1, 2 and 3 are the numbers after the
        /// first, second and third arrow.
        /// </summary>
        public class SpeedTreatmentArguments
        {
            public float Threshold1 { get; set; }
            public float Threshold2 { get; set; }
            public float SpeedDelta1 { get; set; }
            public float SpeedDelta2 { get; set; }
            public float SpeedDelta3 { get; set; }
        }
		#endregion 

		/// <summary>
		/// The object every section writes into; it is set once in the constructor, so all Read
		/// calls on this reader fill the same config.
		/// </summary>
		private FunMakerConfig maker;
		public FunMakerConfigReader(FunMakerConfig maker) { this.maker = maker; }

		#region public methods
        /// <summary>
        /// Null input returns false without touching ErrorCode; otherwise the code and message
        /// filled by ReadAndReadError are dropped and only the success flag is returned.
        /// </summary>
        public bool Read(string data)
        {
            if (null == data)
                return false;
            char[] cs = data.ToCharArray();
            int error_code = 0;
            string error_msg = string.Empty;
            return ReadAndReadError(cs, ref error_code, ref error_msg);
        }

		/// <summary>
		/// Runs the parse, then copies ErrorCode as an int and ErrorMessage into the out
		/// parameters; the return value comes from DataToWorld alone.
		/// </summary>
		public bool ReadAndReadError(char[] data, ref int error_code_out, ref string error_msg_out)
		{
            bool ret = DataToWorld(data);
            error_code_out = (int)ErrorCode;
            error_msg_out = ErrorMessage;
            return ret;
		}
        #endregion

        #region static methods
		public static string ErrorCodeToString(RaceWorldParseError error_code)
		{
			string result = string.Empty;
            
			return result;
		}
        #endregion

        #region own methods
        public string ErrorMessage
        {
            get
            {
                string result = string.Empty;
                
                return result;
            }
        }

		// convert input char[] to a world instance and optionally provide error information
		private bool DataToWorld(char[] data)
		{
			// Every parse starts at index 0, and this one pos is threaded by ref through all
			// helpers.
			int pos = 0;
			// The reset keeps a code from an earlier call from being reported again; BuildWorld
			// itself leaves ErrorCode unchanged.
			ErrorCode = RaceWorldParseError.NO_ERROR;
			bool success = BuildWorld(data, ref pos);
			if (success)
			{
				// Checks that only whitespace or comments remain; pos then points at the first
				// leftover char, which SetErrorCode uses as the error position.
				if (LookAhead(data, ref pos).Type != Token.TokenType.END_OF_INPUT)
				{
					success = false;
            		SetErrorCode(data, RaceWorldParseError.UNEXPECTED_DATA_AFTER_WORLD, pos);
				}
			}
			return success;
		}

		private string FormatErrorMessage(int line, int column, string description)
		{
			string result = string.Empty;
			
			return result;
		}

        /// <summary>
        /// Loops over entries of the form `key: value` until LookAhead reports END_OF_INPUT, which
        /// is the only way it returns true. Each named section consumes its key and colon and then
        /// calls its own parser. Any other key goes through ParseSimplePair, and a value whose name
        /// matches none of the known names is read and discarded. A token that is not an identifier
        /// at the start of an entry ends the parse with false.
        /// </summary>
        private bool BuildWorld(char[] data, ref int pos)
        {
            while (true)
            {
                Token tok = LookAhead(data, ref pos);
                if (tok.Type == Token.TokenType.END_OF_INPUT)
                {
                    break;
                }
                else if (tok.Type != Token.TokenType.ID)
                {
                    return false;
                }
                string name_id = tok.Text;
                // Example: `visible_interval: [0.5, 2]` stores Interval(0.5, 2) in
                // VisibleInterval.
                if (name_id == "visible_interval")
                {
                    // LookAhead does not consume, so the key's length is added here before looking
                    // for the colon; every branch below repeats this step.
                    pos += tok.Length;
                    tok = LookAhead(data, ref pos);
                    if (tok.Type != Token.TokenType.COLON) { return false; }
                    pos += tok.Length;
                    FunMakerConfig.Interval ivl;
                    var is_succeed = ParseInterval(data, ref pos, out ivl);
                    if (!is_succeed)
                    {
                        Debug.LogError("Parse visible_interval error!");
                        return false;
                    }
                    maker.VisibleInterval = ivl;
                }
                else if (name_id == "slow_down")
                {
                    pos += tok.Length;
                    tok = LookAhead(data, ref pos);
                    if (tok.Type != Token.TokenType.COLON) { return false; }
                    pos += tok.Length;
                    // Example: `slow_down: 5 -> 1 10 -> 0 -> -1` gives Threshold1 5, SpeedDelta1
                    // 1, Threshold2 10, SpeedDelta2 0 and SpeedDelta3 -1.
                    var ret = ParseSpeedTreatmentArguments(data, ref pos);
                    if (null == ret) { return false; }
                    maker.SlowDownThreshold1 = ret.Threshold1;
                    maker.SlowDownThreshold2 = ret.Threshold2;
                    maker.SlowDownSpeedDelta1 = ret.SpeedDelta1;
                    maker.SlowDownSpeedDelta2 = ret.SpeedDelta2;
                    maker.SlowDownSpeedDelta3 = ret.SpeedDelta3;
                }
                else if (name_id == "speed_up")
                {
                    pos += tok.Length;
                    tok = LookAhead(data, ref pos);
                    if (tok.Type != Token.TokenType.COLON) { return false; }
                    pos += tok.Length;
                    // Same grammar as slow_down; the results go to the SpeedUp fields.
                    var ret = ParseSpeedTreatmentArguments(data, ref pos);
                    if (null == ret) { return false; }
                    maker.SpeedUpThreshold1 = ret.Threshold1;
                    maker.SpeedUpThreshold2 = ret.Threshold2;
                    maker.SpeedUpSpeedDelta1 = ret.SpeedDelta1;
                    maker.SpeedUpSpeedDelta2 = ret.SpeedDelta2;
                    maker.SpeedUpSpeedDelta3 = ret.SpeedDelta3;
                }
                else if (name_id == "visible_speed")
                {
                    pos += tok.Length;
                    tok = LookAhead(data, ref pos);
                    if (tok.Type != Token.TokenType.COLON) { return false; }
                    pos += tok.Length;
                    // Fills the config's array in place, so entries whose level is not listed keep
                    // their previous value.
                    if (!ParseSpeedIntervals(data, ref pos, maker.VisibleSpeedIntervals))
                    {
                        Debug.LogError("Parse visible_speed fail!");
                        return false;
                    }
                }
                else if (name_id == "invisible_speed")
                {
                    pos += tok.Length;
                    tok = LookAhead(data, ref pos);
                    if (tok.Type != Token.TokenType.COLON) { return false; }
                    pos += tok.Length;
                    // Same `level -> [a, b]` list as visible_speed, written into
                    // InvisibleSpeedIntervals; a failure here logs nothing.
                    if(!ParseSpeedIntervals(data, ref pos, maker.InvisibleSpeedIntervals)) { return false; }
                }
                else if (name_id == "speed_treatment_matix")
                {
                    pos += tok.Length;
                    tok = LookAhead(data, ref pos);
                    if (tok.Type != Token.TokenType.COLON) { return false; }
                    pos += tok.Length;
                    // Rows are appended to maker.speedTreatmentMatrix, so rows from an earlier
                    // Read stay in front of the new ones.
                    if (!ParseSpeedTreatmentMatrix(data, ref pos, maker.speedTreatmentMatrix))
                    {
                        Debug.LogError("ParseSpeedTreatmentMatrix error");
                        return false;
                    }
                }
                else
                {
                    string name;
                    Token token;
                    // Re-reads the key from the same pos, because the identifier above was only
                    // looked at, then consumes the key, colon and value.
                    bool succeed = ParseSimplePair(data, ref pos, out name, out token);
                    if (succeed)
                    {
                        // Example: `refresh_time_length: 30` is an int token, and RealValue turns
                        // it into 30.0f.
                        if (name == "refresh_time_length")
                        {
                            if (token.IsNumber())
                                maker.RefreshTimeLength = token.RealValue;
                            else
                            {
                                Debug.LogError(name + " is not a number!");
                                return false;
                            }
                        }
                        else if (name == "check_point_ratio")
                        {
                            if (token.IsNumber())
                                maker.CheckPointRatio = token.RealValue;
                            else
                            {
                                Debug.LogError(name + " is not a number!");
                                return false;
                            }
                        }
                        else if (name_id == "final_rush_distance")
                        {
                            if (token.IsNumber())
                                maker.FinalRushDistance = token.RealValue;
                            else
                            {
                                Debug.LogError(name + " is not a number!");
                                return false;
                            }
                        }
                        else if (name_id == "final_rush_speed_delta")
                        {
                            if (token.IsNumber())
                                maker.FinalRushSpeedDelta = token.RealValue;
                            else
                            {
                                Debug.LogError(name + " is not a number!");
                                return false;
                            }
                        }
                    }
                }
            } // end of while loop
            return true;
        }

        /// <summary>
        /// Reads a key, a colon and one value token. pos moves past each part as it is accepted, so
        /// a failure can leave pos after the key or the colon; on failure name is null and val is
        /// InvalidToken.
        /// </summary>
        private bool ParseSimplePair(char[] data, ref int pos, out string name, out Token val)
        {
            Token tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.ID)
            {
                name = null;
                val = Token.InvalidToken;
                return false;
            }
            string name_id = tok.Text;
            pos += tok.Length;
            tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.COLON)
            {
                name = null;
                val = Token.InvalidToken;
                return false;
            }
            pos += tok.Length;
            tok = LookAhead(data, ref pos);
            // Any other token is accepted as the value, strings and booleans included, so callers
            // must check its type themselves.
            if (tok.Type == Token.TokenType.INVALID_TOKEN || tok.Type == Token.TokenType.END_OF_INPUT)
            {
                name = null;
                val = Token.InvalidToken;
                return false;
            }
            pos += tok.Length;
            name = name_id;
            val = tok;
            return true;
        }

        /// <summary>
        /// Reads entries of the form `level -&gt; [begin, end]` while the next token is an integer,
        /// storing each interval at intervals[level]. The first non-integer token ends the list
        /// without being consumed, and the method returns true. Example: `0 -&gt; [0, 5] 1 -&gt;
        /// [5, 10]` sets entries 0 and 1.
        /// </summary>
        private bool ParseSpeedIntervals(char[] data, ref int pos, FunMakerConfig.Interval[] intervals)
        {
            while (true)
            {
                Token tok = LookAhead(data, ref pos);
                // Only NUM_INT qualifies as a level, so a real number such as 1.5 also ends the
                // list here.
                if (tok.Type != Token.TokenType.NUM_INT) { break; }
                pos += tok.Length;
                int level = tok.NumInt;
                tok = LookAhead(data, ref pos);
                if (tok.Type != Token.TokenType.TO)
                {
                    return false;
                }
                pos += tok.Length;
                FunMakerConfig.Interval ivl;
                var is_succeed = ParseInterval(data, ref pos, out ivl);
                if (!is_succeed)
                {
                    return false;
                }
                // level indexes the array directly, so it must lie within the array's bounds.
                intervals[level] = ivl;
            }
            return true;
        }

        /// <summary>
        /// Accepts exactly `[number, number]`, where either bound may be an int or a real. On any
        /// mismatch it returns false with interval left at (0, 0) and pos past whatever was
        /// accepted.
        /// </summary>
        private bool ParseInterval(char[] data, ref int pos, out FunMakerConfig.Interval interval)
        {
            interval = new FunMakerConfig.Interval(0.0f, 0.0f);
            float rangeBegin = 0.0f;
            float rangeEnd = 0.0f;
            Token tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.ARRAY_BEGIN) { return false; }
            pos += tok.Length;
            tok = LookAhead(data, ref pos);
            if (!tok.IsNumber()) { return false; }
            rangeBegin = tok.RealValue;
            pos += tok.Length;
            tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.COMMA) { return false; }
            pos += tok.Length;
            tok = LookAhead(data, ref pos);
            if (!tok.IsNumber()) { return false; }
            rangeEnd = tok.RealValue;
            pos += tok.Length;
            tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.ARRAY_END) { return false; }
            pos += tok.Length;
            interval = new FunMakerConfig.Interval(rangeBegin, rangeEnd);
            return true;
        }

        /// <summary>
        /// Consumes one int or real token as a float; on failure v is 0 and pos has only moved past
        /// whitespace and comments.
        /// </summary>
        private bool ParseNumber(char[] data, ref int pos, out float v)
        {
            v = 0.0f;
            Token tok = LookAhead(data, ref pos);
            if (!tok.IsNumber()) { return false; }
            pos += tok.Length;
            v = tok.RealValue;
            return true;
        }

        /// <summary>
        /// Grammar: `threshold1 -&gt; delta1 threshold2 -&gt; delta2 -&gt; delta3`, five numbers
        /// and three arrows in that order. It returns null at the first mismatch, which BuildWorld
        /// turns into a failed parse.
        /// </summary>
        private SpeedTreatmentArguments ParseSpeedTreatmentArguments(char[] data, ref int pos)
        {
            float threshold1;
            float threshold2;
            float up;
            float normal;
            float down;
            var ret = new SpeedTreatmentArguments();
            if (!ParseNumber(data, ref pos, out threshold1)) { return null; }
            Token tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.TO) { return null; }
            pos += tok.Length;
            if (!ParseNumber(data, ref pos, out up)) { return null; }
            if (!ParseNumber(data, ref pos, out threshold2)) { return null; }
            tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.TO) { return null; }
            pos += tok.Length;
            if (!ParseNumber(data, ref pos, out normal)) { return null; }
            tok = LookAhead(data, ref pos);
            if (tok.Type != Token.TokenType.TO) { return null; }
            pos += tok.Length;
            if (!ParseNumber(data, ref pos, out down)) { return null; }
            ret.Threshold1 = threshold1;
            ret.Threshold2 = threshold2;
            ret.SpeedDelta1 = up;
            ret.SpeedDelta2 = normal;
            ret.SpeedDelta3 = down;
            return ret;
        }

        /// <summary>
        /// Reads rows of the form `index: symbols`, where each symbol is u, d, n or z, mapped to
        /// Up, Down, Normal and None. The row index only marks where a row starts: rows are
        /// appended in the order read, whatever number they carry. A row ends at the next integer
        /// or at end of input. Any other token, including the next top-level key, must map to a
        /// treatment or the parse fails, so this section has to be the last entry in the input.
        /// </summary>
        private bool ParseSpeedTreatmentMatrix(char[] data, ref int pos,
            IList<IList<FunMakerConfig.SpeedTreatment>> speedTreatmentMatrix)
        {
            while(true)
            {
                Token tok = LookAhead(data, ref pos);
                if(tok.Type != Token.TokenType.NUM_INT)
                {
                    break;
                }
                pos += tok.Length;
                tok = LookAhead(data, ref pos);
                if(tok.Type != Token.TokenType.COLON)
                {
                    Debug.LogError("Not colon!");
                    return false;
                }
                pos += tok.Length;
                IList<FunMakerConfig.SpeedTreatment> speedTreatmentList = new List<FunMakerConfig.SpeedTreatment>();
                // The row is added before it is filled, so a failure in the middle of a row leaves
                // a partial row in the matrix.
                speedTreatmentMatrix.Add(speedTreatmentList);
                while(true)
                {
                    tok = LookAhead(data, ref pos);
                    // Stopping on NUM_INT leaves the next row index for the outer loop;
                    // END_OF_INPUT ends both loops and then BuildWorld.
                    if (tok.Type == Token.TokenType.NUM_INT || tok.Type == Token.TokenType.END_OF_INPUT) { break; }
                    if(tok.Type == Token.TokenType.ID)
                    {
                        // Token is a struct, so changing Type alters only this local copy; Length
                        // stays 1, which the pos advance below relies on.
                        if(tok.Text == "d")
                        {
                            tok.Type = Token.TokenType.MINUS;
                        }
                        else if(tok.Text == "u")
                        {
                            tok.Type = Token.TokenType.PLUS;
                        }
                        else if(tok.Text == "n")
                        {
                            tok.Type = Token.TokenType.SHARP;
                        }
                        else if(tok.Text == "z")
                        {
                            tok.Type = Token.TokenType.EQUAL;
                        }
                    }
                    FunMakerConfig.SpeedTreatment treatment;
                    if(!TokenType2SpeedTreatment(tok.Type, out treatment))
                    {
                        return false;
                    }
                    pos += tok.Length;
                    speedTreatmentList.Add(treatment);
                }
            }
            return true;
        }
        #endregion

        #region primitive parser helper methods
		/// <summary>
		/// Skips tab, newline, carriage return and space, plus any comment that starts at a '/',
		/// and stops at the first other char or at the end of the array. When a '/' does not start
		/// a comment, it returns with pos still on that '/', leaving it for NextToken.
		/// </summary>
		private static void EatWhitespaceAndComments(char[] data, ref int pos)
		{
			while (pos < data.Length)
			{
				char ch = data[pos];
				switch (ch)
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
						++pos;
						break;

					case '/':
					{
						bool is_comment_succeed = EatComment(data, ref pos);
						if (!is_comment_succeed) { return; }
						break;
					}

					default:
                        return;
				}
			}
		}

		private static bool EatComment(char[] data, ref int pos)
		{
			if (data[pos] != '/')
				return false;
			char next_ch = data[pos + 1];
			if (next_ch == '/')
			{
				// go until end-of-line
				pos += 2;
				while (pos < data.Length)
				{
					switch (data[pos])
					{
						case '\n':
						case '\r':
							++pos;
							return true;
					}
					++pos;
				}
			}
			else if (next_ch == '*')
			{
				// go until closing */
				pos += 2;
				while (pos < data.Length)
				{
					if (data[pos] == '*' && data[pos + 1] == '/')
					{
						pos += 2;
						return true;
					}
					++pos;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same as NextToken: pos moves past leading whitespace and comments but never past the
		/// token itself, so callers add tok.Length to consume it.
		/// </summary>
		private Token LookAhead(char[] data, ref int pos)
		{
			return NextToken(data, ref pos);
		}

		/// <summary>
		/// Classifies the token at pos by its first char and returns it with its span. Words
		/// starting with n, t or f are first tested against null, true and false; other letters and
		/// '_' start identifiers, '-' and digits start a number or an arrow, and a double quote
		/// starts a string.
		/// </summary>
		private Token NextToken(char[] data, ref int pos)
		{
			EatWhitespaceAndComments(data, ref pos);
            Token nextToken = Token.EndOfInput;
			// pos equals data.Length here when only whitespace or comments remained, which yields
			// EndOfInput.
			if (pos == data.Length) { return nextToken; }
			char firstChar = data[pos];
			switch (firstChar)
			{
				case '\0':
				{
					nextToken = Token.EndOfInput;
					break;
				}

				case 'n':
				{
					// NextStringMatch compares chars without moving pos, so the keyword token
					// starts at pos.
					if (NextStringMatch(data, ref pos, kNullString))
					{
                        nextToken = new Token(Token.TokenType.NULL_TOKEN, pos, 4);
					}
					else
					{
                        nextToken = ParseIdentifierToken(data, pos);
					}
					break;
				}

				case 't':
				{
					if (NextStringMatch(data, ref pos, kTrueString))
					{
                        nextToken = new Token(Token.TokenType.BOOL_TRUE, pos, 4);
					}
					else
					{
                        nextToken = ParseIdentifierToken(data, pos);
					}
					break;
				}

				case 'f':
				{
					if (NextStringMatch(data, ref pos, kFalseString))
					{
                        nextToken = new Token(Token.TokenType.BOOL_FALSE, pos, 5);
					}
					else
					{
                        nextToken = ParseIdentifierToken(data, pos);
					}
					break;
				}

				case '[':
				{
                    nextToken = new Token(Token.TokenType.ARRAY_BEGIN, pos, 1);
					break;
				}

                case ']':
                {
                    nextToken = new Token(Token.TokenType.ARRAY_END, pos, 1);
                    break;
                }

				case ',':
				{
                    nextToken = new Token(Token.TokenType.COMMA, pos, 1);
					break;
				}

				case '{':
				{
                    nextToken = new Token(Token.TokenType.OBJECT_BEGIN, pos, 1);
					break;
				}

				case '}':
				{
                    nextToken = new Token(Token.TokenType.OBJECT_END, pos, 1);
					break;
				}

                case '(':
                {
                    nextToken = new Token(Token.TokenType.L_PAREN, pos, 1);
                    break;
                }

                case ')':
                {
                    nextToken = new Token(Token.TokenType.R_PAREN, pos, 1);
                    break;
                }


                case ':':
                {
                    nextToken = new Token(Token.TokenType.COLON, pos, 1);
                    break;
                }

				case '-':
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
                {
                    // An arrow needs '>' right after the first char: '->' becomes TO with length
                    // 2, while '-5' goes to ParseNumberToken.
                    if (pos + 1 < data.Length)
                    {
                        char nextChar = data[pos + 1];
                        if (nextChar == '>')
                        {
                            nextToken = new Token(Token.TokenType.TO, pos, 2);
                        }
                        else
                        {
                            nextToken = ParseNumberToken(data, pos);
                        }
                    }
                    else
                    {
                        nextToken = ParseNumberToken(data, pos);
                    }
                    break;
                }

				case '"':
				{
					nextToken = ParseStringToken(data, pos);
					break;
				}

                // Any other character, including a stray '/', '#', '+' or '=', gives INVALID_TOKEN
                // with length 0, so callers fail at that point.
                default:
                {
                    if ('A' <= firstChar && firstChar <= 'Z' || 'a' <= firstChar && firstChar <= 'z' || firstChar == '_')
                        nextToken = ParseIdentifierToken(data, pos);
                    else
                        nextToken = Token.InvalidToken;
                    break;
                }
			} // end of switch(ch)
			return nextToken;
		}
       
        /// <summary>
        /// True when str occurs at pos in data. Bounds are checked first, so a keyword that would
        /// run past the end, such as 'nul' at the end of input, does not match. pos is never
        /// changed even though it is passed by ref.
        /// </summary>
        private static bool NextStringMatch(char[] data, ref int pos, string str)
		{
            if (pos + str.Length > data.Length) { return false; }
			if (str.Length == 0) { return true; }
			char[] scs = str.ToCharArray();
			for (int i = 0; i < scs.Length; i++)
			{
				if (data[pos + i] != scs[i]) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Returns the index of the last char in the run starting at pos made only of digits, '+',
		/// '-', '.', 'e' and 'E', without checking that the run forms a valid number. Example: in
		/// '1.5e3,' from pos 0 it returns 4. Because '-' belongs to the set, a number written
		/// directly before an arrow, as in '5-&gt;', takes the '-' into its text, so an arrow must
		/// be separated from the number before it.
		/// </summary>
		private static int GetLastPositionOfNumber(char[] data, int pos)
		{
			int i = pos;
			for (; i < data.Length; ++i)
			{
				if ("0123456789+-.eE".IndexOf(data[i]) == -1)
				{
					break;
				}
			}
			return i - 1;
		}

		/// <summary>
		/// Tries Int32 first and falls back to Double, both with NumberStyles.Any and the invariant
		/// culture. So '7' becomes NUM_INT 7 and '7.25' becomes NUM_REAL 7.25f, with the double
		/// narrowed to float. A run neither parse accepts, such as a lone '-', gives InvalidToken.
		/// </summary>
		private static Token ParseNumberToken(char[] data, int pos)
		{
            if (pos >= data.Length)
                return Token.InvalidToken;
			int end_index = GetLastPositionOfNumber(data, pos);
			int length = end_index - pos + 1;
			string number_str = new string(data, pos, length);
            int int_num;
			if (Int32.TryParse(number_str, NumberStyles.Any, CultureInfo.InvariantCulture, out int_num))
			{
                return Token.NumberToken(pos, length, int_num);
			}
            double real_num;
            if (Double.TryParse(number_str, NumberStyles.Any, CultureInfo.InvariantCulture, out real_num))
            {
                return Token.NumberToken(pos, length, (float)real_num);
            }

            return Token.InvalidToken;
		}

		/// <summary>
		/// Expects pos on the opening quote and decodes up to the closing quote. It handles
		/// backslash escapes for quote, backslash, slash, b, f, n, r and t, and u followed by four
		/// hex digits. An unknown escape, bad hex digits, or reaching the end before the closing
		/// quote returns InvalidToken.
		/// </summary>
		protected static Token ParseStringToken(char[] data, int pos)
		{
			Token result = Token.StringToken(pos, 0);

			int idx = pos;
			StringBuilder strBuilder = new StringBuilder();
			// Steps over the opening quote; currChar is overwritten before it is used.
			char currChar = data[idx++];
			bool success = false;
			while (!success)
			{
				if (idx == data.Length)
				{
					break;
				}
				currChar = data[idx++];
				if (currChar == '"')
				{
					success = true;
					break;
				}
                if (currChar == '\\')
                {
                    if (idx == data.Length)
                    {
                        break;
                    }
                    currChar = data[idx++];
                    if (currChar == '"')
                    {
                        strBuilder.Append('\"');
                    }
                    else if (currChar == '\\')
                    {
                        strBuilder.Append('\\');
                    }
                    else if (currChar == '/')
                    {
                        strBuilder.Append('/');
                    }
                    else if (currChar == 'b')
                    {
                        strBuilder.Append('\b');
                    }
                    else if (currChar == 'f')
                    {
                        strBuilder.Append('\f');
                    }
                    else if (currChar == 'n')
                    {
                        strBuilder.Append('\n');
                    }
                    else if (currChar == 'r')
                    {
                        strBuilder.Append('\r');
                    }
                    else if (currChar == 't')
                    {
                        strBuilder.Append('\t');
                    }
                    else if (currChar == 'u')
                    {
                        int remaining_length = data.Length - idx;
                        if (remaining_length >= 4)
                        {
                            UInt32 codepoint;
                            if (!UInt32.TryParse(new string(data, idx, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out codepoint))
                            {
                                break;
                            }
                            // Example: the digits 0041 parse as 0x41 and append 'A'; idx then
                            // skips the four digits.
                            strBuilder.Append(Char.ConvertFromUtf32((int)codepoint));
                            idx += 4;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        return Token.InvalidToken;
                    }

                    continue;
                }
                else
                {
                    strBuilder.Append(currChar);
                    continue;
                }
			} // end of while loop
			if (success)
			{
				result.Text = strBuilder.ToString();
				result.Length = idx - pos;
			}

            return success ? result : Token.InvalidToken;
		}
		/// <summary>
		/// Reads a letter or '_' followed by letters, digits or '_'. Length grows by one per char
		/// and doubles as the read offset, and '\0' serves as the stop char past the end of the
		/// array. Example: 'speed_up:' yields Text speed_up and Length 8.
		/// </summary>
		private static Token ParseIdentifierToken(char[] data, int pos)
		{
			Token result = Token.IdentifierToken(pos, 0);
            char currChar = data[pos];
            if (!IsAlphaOrUnderscore(currChar))
            {
                return Token.InvalidToken;
            }
            StringBuilder sb = new StringBuilder(BUILDER_CAPACITY);
            do
            {
                ++result.Length;
                sb.Append(currChar);
                currChar = pos + result.Length < data.Length ? data[pos + result.Length] : '\0';
            } while (IsAlphaBetaOrUnderscore(currChar));
            result.Text = sb.ToString();
			return result;
		}

        private static bool IsAlphaOrUnderscore(char c)
        {
            return 'A' <= c && c <= 'Z' || 'a' <= c && c <= 'z' || c == '_';
        }

        /// <summary>
        /// Letters, digits or '_': the chars allowed after an identifier's first char.
        /// </summary>
        private static bool IsAlphaBetaOrUnderscore(char c)
        {
            return IsAlphaOrUnderscore(c) || '0' <= c && c <= '9';
        }

		/// <summary>
		/// Each nested if runs only when the one before it matched, so false is returned only for a
		/// char outside 0-9, a-f and A-F. The chars checked start one past the token's current end,
		/// and Length grows by digits when all of them pass.
		/// </summary>
		private static bool ReadHexDigits(char[] data, ref Token token, int digits)
		{
			for (int i = 1; i <= digits; ++i)
			{
				char hex_ch = data[token.Begin + token.Length + i];
				if ('0' > hex_ch || hex_ch > '9')
				if ('a' > hex_ch || hex_ch > 'f')
				if ('A' > hex_ch || hex_ch > 'F')
				{
					return false;
				}
			}
			token.Length += digits;
			return true;
		}

        /// <summary>
        /// Walks the input up to error_pos counting lines and columns, where each '\n' starts a new
        /// line at column 1, then stores error in ErrorCode. error_pos must not exceed data.Length.
        /// </summary>
        private void SetErrorCode(char[] data, RaceWorldParseError error, int error_pos)
        {
            int line_number = 1;
            int column = 1;

            for (int i = 0; i < error_pos; ++i)
            {
                char ch = data[i];
                if (ch == '\n')
                {
                    ++line_number;
                    column = 1;
                }
                else
                {
                    ++column;
                }
            }

            ErrorCode = error;
        }

        /// <summary>
        /// Maps PLUS to Up, MINUS to Down, SHARP to Normal and EQUAL to None. Any other type logs
        /// an error and returns false with treatment set to None, so a result of None alone does
        /// not signal failure.
        /// </summary>
        private static bool TokenType2SpeedTreatment(Token.TokenType type, out FunMakerConfig.SpeedTreatment treatment)
        {
            switch(type)
            {
                case Token.TokenType.PLUS:
                    treatment = FunMakerConfig.SpeedTreatment.Up;
                    return true;
                case Token.TokenType.MINUS:
                    treatment = FunMakerConfig.SpeedTreatment.Down;
                    return true;
                case Token.TokenType.SHARP:
                    treatment = FunMakerConfig.SpeedTreatment.Normal;
                    return true;
                case Token.TokenType.EQUAL:
                    treatment = FunMakerConfig.SpeedTreatment.None;
                    return true;
                default:
                    Debug.LogError("Illegal token type: " + type);
                    break;
            }
            treatment = FunMakerConfig.SpeedTreatment.None;
            return false;
        }
        #endregion

        /// <summary>
        /// Starting capacity of the identifier StringBuilder; longer identifiers still work because
        /// the builder grows.
        /// </summary>
        private const int BUILDER_CAPACITY = 2000;
		/// <summary>
		/// Keywords tested by NextStringMatch in the 'n', 't' and 'f' cases of NextToken.
		/// </summary>
		private const string kNullString = "null";
		private const string kTrueString = "true";
		private const string kFalseString = "false";
    }
}
