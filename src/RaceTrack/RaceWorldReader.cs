/*
 * Parses a text description of a race track into a RaceWorld and then prepares that world for
 * racing. The BuildWorld loop reads a section keyword and hands off to a parser that fills the
 * racing line, walls, timing arrays or cross-over edges. Every parser shares the char array and
 * one position passed by ref. LookAhead skips whitespace and comments and returns the next token
 * without consuming it, and the caller adds the token's Length once it accepts it. After the input
 * ends, BuildWorld sets goal distances, gathers obstacles and cars, sets partitions and places
 * each car.
 */
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using UnityEngine;
using System;

namespace RaceTrack
{
    /// <summary>
    /// Besides ErrorCode, the reader's state is the target world, the current racing-line part and
    /// the list of wall end points. That list is never cleared, so it grows across every wall_ends
    /// section and every Read on the same reader.
    /// </summary>
    public class RaceWorldReader
    {

        /// <summary>
        /// Initial capacity of the StringBuilder used for each identifier; longer identifiers still
        /// work because the builder grows.
        /// </summary>
        private const int BUILDER_CAPACITY = 2000;

        /// <summary>
        /// Each time1, time2, dist_bias1 and dist_bias2 list must hold exactly this many numbers,
        /// one per array slot.
        /// </summary>
        private const int TrackLevelCount = 3; // 赛道等级数

        /// <summary>
        /// Keyword spellings compared at the current position when a token starts with n, t or f.
        /// </summary>
        private const string kNullString = "null";
        private const string kTrueString = "true";
        private const string kFalseString = "false";

        /// <summary>
        /// Sections write into this world as soon as they are parsed, so a read that fails partway
        /// leaves the earlier sections in it.
        /// </summary>
        private RaceWorld world;

        public enum RaceWorldParseError
        {
            NO_ERROR,
            INVALID_ESCAPE,
            SYNTAX_ERROR,
            UNSUPPORTED_ENCODING,
            UNEXPECTED_DATA_AFTER_WORLD,
        };

        /// <summary>
        /// Lexical unit located by Begin, an offset into the char array, and Length, the number of
        /// characters to skip to consume it. Text holds the decoded text for identifiers and
        /// strings, and numbers keep their value in numInt or numReal according to Type.
        /// </summary>
        public struct Token
        {
            public enum TokenType
            {
                OBJECT_BEGIN, //'{'
                OBJECT_END, //'}'
                ARRAY_BEGIN, //'['
                ARRAY_END, //']'

                // for race world description
                L_PAREN, //'('
                R_PAREN, //')'
                ID, // identifier, starts with alphabet or underscore

                STRING,
                NUM_INT, //'-'?(0-9)+
                NUM_REAL, //'-'?(0-9)*'.'(0-9)+ | '-'?(0-9)[eE]\d+ |... 
                BOOL_TRUE, //'true'
                BOOL_FALSE, //'false'
                NULL_TOKEN, //'null'
                COMMA, //','
                COLON, //':'
                EQUAL, //'='
                TO, //'->'
                NEWLINE, //'\n' or '\r'
                END_OF_INPUT, //''

                INVALID_TOKEN
            };

            public TokenType Type;
            public int Begin;
            public int Length;
            int numInt;
            float numReal;
            public string Text;

            /// <summary>
            /// Numeric values and Text start empty; the factory methods below fill them.
            /// </summary>
            public Token(TokenType t, int begin, int lenght)
            {
                this.Type = t;
                this.Begin = begin;
                this.Length = lenght;
                this.numInt = 0;
                this.numReal = 0f;
                this.Text = null;
            }

            /// <summary>
            /// A mismatched type is only logged: the stored field is still returned or written, and
            /// it is 0 for any token not created with an integer value.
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
            /// Same logging-only check as NumInt, for NUM_REAL tokens.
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
            /// Numeric value as a float whatever the number type, e.g. an integer token 7 gives 7f;
            /// any non-number token gives 0f without logging.
            /// </summary>
            public float RealValue
            {
                get
                {
                    if (Type == TokenType.NUM_INT)
                        return NumInt;
                    else if (Type == TokenType.NUM_REAL)
                        return NumReal;
                    else
                        return 0f;
                }
            }

            /// <summary>
            /// Both build fresh tokens at offset 0 with length 0, so adding their Length to pos
            /// never moves it.
            /// </summary>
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
            /// The overload is chosen by the argument's static type: a float argument makes
            /// NUM_REAL, an int makes NUM_INT, which ParseNumberToken relies on.
            /// </summary>
            public static Token NumberToken(int begin, int length, float num)
            {
                Token result = new Token(TokenType.NUM_REAL, begin, length);
                result.NumReal = num;
                return result;
            }

            public static Token NumberToken(int begin, int length, int num)
            {
                Token result = new Token(TokenType.NUM_INT, begin, length);
                result.NumInt = num;
                return result;
            }
        }

        /// <summary>
        /// DataToWorld resets this to NO_ERROR and sets UNEXPECTED_DATA_AFTER_WORLD for trailing
        /// input; a failed section parse returns false without changing it.
        /// </summary>
        public RaceWorldParseError ErrorCode;

        /// <summary>
        /// Part created by the latest race_nodes section. Every node parsed afterwards records its
        /// index here until another race_nodes section replaces it.
        /// </summary>
        private RaceGraph.Part CurrentRacingLinePart { get; set; }

        /// <summary>
        /// End points in the order they are read. wall_edges refers to them by zero-based position,
        /// so the wall_ends sections must come before the wall_edges that use them.
        /// </summary>
        private List<Vector2> wallEnds = new List<Vector2>();

        public RaceWorldReader(RaceWorld world)
        {
            this.world = world;
            CurrentRacingLinePart = null;
        }

        /// <summary>
        /// Null input fails at once without touching ErrorCode; the error code and message copied
        /// out are discarded here.
        /// </summary>
        public bool Read(string data)
        {
            if (data == null)
                return false;
            char[] chars = data.ToCharArray();
            int error_code_out = 0;
            string error_msg_out = string.Empty;
            return ReadAndReadError(chars, ref error_code_out, ref error_msg_out);
        }

        /// <summary>
        /// Parses the whole input, then copies ErrorCode as an int and ErrorMessage into the ref
        /// parameters whether or not parsing succeeded.
        /// </summary>
        public bool ReadAndReadError(char[] data, ref int error_code_out, ref string error_msg_out)
        {
            bool success = DataToWorld(data);
            error_code_out = (int)ErrorCode;
            error_msg_out = ErrorMessage;
            return success;
        }

        public static string ErrorCodeToString(RaceWorldParseError error_code)
        {
            string str = string.Empty;

            return str;
        }

        public string ErrorMessage
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each call restarts at position 0 and clears ErrorCode before building, so the value
        /// reflects only this parse.
        /// </summary>
        private bool DataToWorld(char[] data)
        {
            int pos = 0;

            ErrorCode = RaceWorldParseError.NO_ERROR;

            bool success = BuildWorld(data, ref pos);

            // Only a successful build is checked here, and the next token after it must be
            // END_OF_INPUT.
            if (success)
            {
                Token token = LookAhead(data, ref pos);
                if (token.Type != Token.TokenType.END_OF_INPUT)
                {
                    success = false;
                    SetErrorCode(data,
                    RaceWorldParseError.UNEXPECTED_DATA_AFTER_WORLD, pos);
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
        /// Reads sections until END_OF_INPUT. Each iteration needs an identifier: a known section
        /// name takes a colon and a body, and any other identifier is read as a name: value pair. A
        /// malformed section returns false at once, before the post-processing after the loop. The
        /// loop itself exits only through END_OF_INPUT, after which the world is finished and true
        /// is returned.
        /// </summary>
        private bool BuildWorld(char[] data, ref int pos)
        {
            bool done = false;
            while (!done)
            {
                Token token = LookAhead(data, ref pos);
                if (token.Type == RaceWorldReader.Token.TokenType.END_OF_INPUT)
                    break;

                // Anything else at the start of a section, including a number or INVALID_TOKEN,
                // ends the read with failure.
                if (token.Type != RaceWorldReader.Token.TokenType.ID) // must have an ID
                    return false;

                string value = token.Text;

                // Expects race_nodes: "part name" followed by node groups such as (index: 0 x: 1.5
                // y: -2); the quoted name opens a new racing-line part.
                if (value == "race_nodes") // array of races
                {
                    // The keyword must be consumed before looking for the colon, because LookAhead
                    // alone never consumes.
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;

                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.STRING)
                        return false;
                    pos += token.Length;
                    // The part exists before its nodes are read, so nodes parsed before a failing
                    // one are still recorded in it.
                    CurrentRacingLinePart = world.RacingLine.CreatePart(token.Text);

                    bool success = ParseRaceNodes(data, ref pos);

                    if (!success)
                        return false;
                } // end if (value == "race_nodes") 
                else if (value == "race_edges") // array of edges
                {
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;

                    bool success = ParseEdges(data, ref pos);

                    if (!success)
                        return false;
                } // end if (value == "race_edges") 
                else if (value == "wall" || value == "rwall")
                {
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;

                    bool reverse = (value == "rwall");
                    Chain chain = ParseChain(data, ref pos, reverse);

                    // A missing first point or a malformed point yields null and fails the read,
                    // and nothing is added for that chain.
                    if (chain == null)
                        return false;

                    world.AddWallChain(chain);
                }
                else if (value == "wall_ends") // points
                {
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;

                    bool success = ParseWallEnds(data, ref pos);
                    if (!success)
                        return false;
                }
                else if (value == "wall_edges") // list of edges
                {
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;
                    bool success = ParseWallEdges(data, ref pos);
                    if (!success)
                        return false;
                }
                else if (value == "time1" || value == "time2" ||
                         value == "dist_bias1" || value == "dist_bias2")
                {
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;
                    IList<float> time_list = ParseFloatList(data, ref pos);

                    // Checked before any copy, so a wrong count leaves the target array unchanged.
                    if (time_list.Count != TrackLevelCount)
                    {
                        Debug.LogError("RaceWorld read error: " + value + " should be an list of " + TrackLevelCount + " floats.");
                        return false;
                    }

                    if (value == "time1")
                    {
                        for (int i = 0; i < TrackLevelCount; i++)
                            world.PropTimeLengthArray[i] = time_list[i];
                    }
                    else if (value == "time2")
                    {
                        for (int i = 0; i < TrackLevelCount; i++)
                            world.TimingTimeLengthArray[i] = time_list[i];
                    }
                    else if (value == "dist_bias1")
                    {
                        for (int i = 0; i < TrackLevelCount; i++)
                            world.PropDistanceBiasArray[i] = time_list[i];
                    }
                    else if(value == "dist_bias2")
                    {
                        for (int i = 0; i < TrackLevelCount; i++)
                            world.TimingDistanceBiasArray[i] = time_list[i];
                    }
                }
                else if (value == "cross_over")
                {
                    pos += token.Length;
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.COLON)
                        return false;
                    pos += token.Length;

                    // cross over from -->
                    Vector2 from;
                    bool ret = ParseVector2(data, ref pos, out from);
                    if (!ret)
                    {
                        Debug.LogError("Cross over FROM parse error.");
                        return false;
                    }

                    // Any token other than TO between the points fails the read without logging.
                    token = LookAhead(data, ref pos);
                    if (token.Type != RaceWorldReader.Token.TokenType.TO)
                        return false;
                    pos += token.Length;

                    // cross over to   -->
                    Vector2 to;
                    ret = ParseVector2(data, ref pos, out to);

                    if (!ret)
                    {
                        Debug.LogError("Cross over TO parse error.");
                        return false;
                    }

                    // crate a cross over edge
                    world.RacingLine.CreateCrossOverEdge(from, to);
                }
                else // could be a pair
                {
                    string name = null;
                    Token val = Token.InvalidToken;
                    bool ret = ParseSimplePair(data, ref pos, ref name, ref val);

                    if (ret)
                    {
                        if (name == "node_count")
                        {
                            // pre-allocation!
                            world.RacingLine.AllocNodes(val.NumInt);
                        }
                        else if (name == "end_index")
                        {
                            // A non-integer end_index is only logged; EndIndex keeps its previous
                            // value and reading continues. Because EndIndex is used only after the
                            // loop, the pair may appear anywhere in the input.
                            if (val.IsInt())
                            {
                                world.RacingLine.EndIndex = val.NumInt;
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("RaceWorld read error: end_index should be an integer.");
                            }
                        }
                    }
                }
            } // end while (!done)

            // 后置处理  设置路线的goal以及寻找到每个点到goal的距离
            world.RacingLine.SetDistanceFromGoalOnNode(world.RacingLine.EndIndex);

            // 初始化obstacles和autocars
            world.Obstacles = CollisionLayer.Instance.GetCollisionArray(EnmCollisionLayer.CL_TREE)
                              .ConvertAll<IObstacle>(x => x.GetIObstacle());
            // The obstacle list was just replaced with the tree collision layer's entries. Here
            // every non-null car in the car manager's dictionary is added to the world, and a null
            // dictionary adds none.
            Dictionary<int, Car> carsDict = TSingleton<CarManager>.Instance.GetCarsDictionary();
            if (carsDict != null)
            {
                foreach (var i in carsDict)
                {
                    if (i.Value != null)
                    {
                        world.AddVehicle(i.Value);
                    }
                }
            }

            // 设置partition bounds
            Misc.Bounds2D trackBounds = new Misc.Bounds2D(Vector2.zero, Vector2.zero);
            // Starts from a zero-size box at the origin rather than at the first node, and
            // Encapsulate is called with every node position. With no nodes the bounds stay that
            // zero box before Expand(40f).
            foreach (RaceNode node in world.RacingLine.Nodes)
            {
                trackBounds.Encapsulate(node.Pos);
            }
            trackBounds.Expand(40f);
            // 设置partition
            world.RacingLine.SetPartition(trackBounds, 6, 10);
            // The world's own partition gets the same bounds and arguments as the racing line's.
            world.SetPartition(trackBounds, 6, 10);

            // 为每辆车初始化最近点和前进点（必须在设置BOUND之后执行）
            // 并将每辆车移入正确的划分
            WorldPartition<IAutoCar> carpar = world.PartitionOfVehicle;
            // Runs over world.Vehicles, which includes the cars added above. Each car is inserted
            // into the vehicle partition at car.Pos after its steering setup.
            foreach (IAutoCar car in world.Vehicles)
            {
                car.InitSteeringBehavior(world.RacingLine);

                carpar.AddEntity(car, car.Pos);
            }

            // 将预装怪物赋予给随机选中的autocar
            world.AttachMonsters();

            return true; // success
        }

        /// <summary>
        /// Reads one or more points of the form (x y). The first token must be '(' or null is
        /// returned. Points are then read while the next token is '(', so the chain ends at the
        /// first other token, which is left unconsumed. A malformed point returns null and drops
        /// the partial chain.
        /// </summary>
        private Chain ParseChain(char[] data, ref int pos, bool reverse)
        {
            Chain chain = null;

            Token token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.L_PAREN)
                return null;
            
            chain = new Chain();
            while (true)
            {
                token = LookAhead(data, ref pos);
                if (token.Type != Token.TokenType.L_PAREN)
                    break;

                Vector2 v;

                bool ret = ParseVector2(data, ref pos, out v);
                if (!ret)
                    return null;

                chain.Add(v, reverse);
            }

            return chain;
        }

        /// <summary>
        /// Reads points while the next token is '(' and appends each to wallEnds, and zero points
        /// are accepted. A malformed point fails, but the points before it stay in the list.
        /// </summary>
        private bool ParseWallEnds(char[] data, ref int pos)
        {
            while (true)
            {
                Token token = LookAhead(data, ref pos);
                if (token.Type != Token.TokenType.L_PAREN)
                    break;

                Vector2 v;

                bool ret = ParseVector2(data, ref pos, out v);

                if (!ret)
                    return false;

                AddWallEnd(v);
            } // end while (true) 
            return true;
        }

        /// <summary>
        /// Reads from -&gt; to pairs while the next token is a number. Each pair indexes wallEnds,
        /// e.g. 0 -&gt; 2 joins the first and third end points. An index outside the list throws
        /// ArgumentOutOfRangeException from the List indexer.
        /// </summary>
        private bool ParseWallEdges(char[] data, ref int pos)
        {
            while (true)
            {
                Token token = LookAhead(data, ref pos);
                if (!token.IsNumber())
                    break;

                int fromIdx = -1;
                int toIdx = -1;

                bool ret = ParseEdge(data, ref pos, ref fromIdx, ref toIdx);

                if (!ret)
                    return false;

                Wall w = new Wall(wallEnds[fromIdx], wallEnds[toIdx]);
                world.AddWall(w);
            } // end while (true)

            return true;
        }

        private void AddWallEnd(Vector2 v)
        {
            wallEnds.Add(v);
        }

        /// <summary>
        /// Reads node groups while the next token is '('. Each node is added to the racing line
        /// when there is one, and its index is recorded in the current part when one exists; a
        /// malformed node fails the whole section.
        /// </summary>
        private bool ParseRaceNodes(char[] data, ref int pos)
        {
            while (true)
            {
                Token token = LookAhead(data, ref pos);
                if (token.Type != Token.TokenType.L_PAREN)
                    break;

                RaceNode node = ParseRaceNode(data, ref pos);

                if (node == null)
                    return false;

                if (world.RacingLine != null)
                    world.RacingLine.AddNode(node);

                if (CurrentRacingLinePart != null)
                {
                    CurrentRacingLinePart.AddIndex(node.Index);
                }
            } // end while (true)
            return true;
        }

        /// <summary>
        /// Same loop as ParseWallEdges, but each pair becomes a RaceEdge on the racing line; with
        /// no racing line the pairs are still consumed.
        /// </summary>
        private bool ParseEdges(char[] data, ref int pos)
        {
            RacingLine line = this.world.RacingLine;
            while (true)
            {
                Token token = LookAhead(data, ref pos);
                if (!token.IsNumber())
                    break;

                int fromIdx = -1;
                int toIdx = -1;

                bool ret = ParseEdge(data, ref pos, ref fromIdx, ref toIdx);

                if (!ret)
                    return false;

                if (line != null)
                {
                    RaceEdge e = new RaceEdge(fromIdx, toIdx);
                    line.AddEdge(e);
                }
            } // end while (true)
            return true;
        }

        /// <summary>
        /// Reads number -&gt; number. Both sides are read as floats and truncated toward zero, so
        /// 2.9 -&gt; 4 gives fromIdx 2 and toIdx 4, and the ref values are written only on success.
        /// The arrow needs whitespace after a number, as in 3 -&gt; 4, because in 3-&gt;4 the
        /// number scan takes the '-' into the number's text.
        /// </summary>
        private bool ParseEdge(char[] data, ref int pos, ref int fromIdx, ref int toIdx)
        {
            float fm = 0f;
            bool ret = ParseNumber(data, ref pos, ref fm);

            if (!ret)
                return false;

            Token token = LookAhead(data, ref pos);

            if (token.Type != Token.TokenType.TO)
                return false;

            pos += token.Length;

            float to = 0f;
            ret = ParseNumber(data, ref pos, ref to);

            if (!ret)
                return false;

            fromIdx = (int)fm;
            toIdx = (int)to;
            return true;
        }

        /// <summary>
        /// Consumes one number token and stores it as a float. When the next token is not a number,
        /// v is untouched and pos only moves past whitespace and comments.
        /// </summary>
        private bool ParseNumber(char[] data, ref int pos, ref float v)
        {
            Token token = LookAhead(data, ref pos);
            if (!token.IsNumber())
                return false;

            pos += token.Length;
            v = token.RealValue;
            return true;
        }

        /// <summary>
        /// Reads (x y) with whitespace and no comma between the numbers; a comma would be a COMMA
        /// token and fail. For example, ( 3 -1.5 ) gives (3, -1.5). v is zeroed on entry and may be
        /// partly set when parsing fails midway.
        /// </summary>
        private bool ParseVector2(char[] data, ref int pos, out Vector2 v)
        {
            v = Vector2.zero;
            Token token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.L_PAREN)
                return false;

            pos += token.Length;

            token = LookAhead(data, ref pos);
            if (!token.IsNumber())
                return false;

            v.x = token.RealValue;
            pos += token.Length;

            token = LookAhead(data, ref pos);
            if (!token.IsNumber())
                return false;
            
            v.y = token.RealValue;
            pos += token.Length;

            token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.R_PAREN)
                return false;
            
            pos += token.Length;
            return true;
        }

        /// <summary>
        /// Collects numbers until the first non-number token, which is left unconsumed. The list
        /// can be empty, and callers check the count.
        /// </summary>
        private IList<float> ParseFloatList(char[] data, ref int pos)
        {
            IList<float> numlist = new List<float>();
            while (true)
            {
                Token token = LookAhead(data, ref pos);
                if (!token.IsNumber())
                    break;

                numlist.Add(token.RealValue);
                pos += token.Length;
            }
            return numlist;
        }

        /// <summary>
        /// Reads identifier, colon and one more token. The value can be any token except
        /// INVALID_TOKEN and END_OF_INPUT, even punctuation such as '(', and it is consumed. name
        /// and val are written only on success, but a failure after the identifier or the colon
        /// leaves those consumed.
        /// </summary>
        private bool ParseSimplePair(char[] data, ref int pos, ref string name, ref Token val)
        {
            Token token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.ID)
                return false;

            string id = token.Text;
            pos += token.Length;

            token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.COLON)
                return false;
            pos += token.Length;

            token = LookAhead(data, ref pos);
            if (token.Type == Token.TokenType.INVALID_TOKEN ||
                token.Type == Token.TokenType.END_OF_INPUT)
                return false;

            pos += token.Length;
            name = id;
            val = token;
            return true;
        }

        /// <summary>
        /// Reads ( pairs ) such as (index: 4 x: 10 y: 2.5 lwidth: 3). Pairs need no separators and
        /// may come in any order; for a repeated name the last one wins, and unknown names are
        /// ignored. Missing fields keep defaults: index -1, position (0, 0), MaxSpeed positive
        /// infinity and both widths 2. A real index is logged and read as 0. Returns null unless
        /// ')' closes the group.
        /// </summary>
        private RaceNode ParseRaceNode(char[] data, ref int pos)
        {
            int index = -1;
            Vector2 p = Vector2.zero;

            Token token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.L_PAREN)
                return null;

            pos += token.Length;

            string name = null;
            Token val = Token.InvalidToken;
            float maxSpeed = float.PositiveInfinity;
            float leftWidth = 2;
            float rightWidth = 2;

            while (ParseSimplePair(data, ref pos, ref name, ref val))
            {
                if (name == "x")
                    p.x = val.RealValue;
                else if (name == "y")
                    p.y = val.RealValue;
                else if (name == "index")
                    index = val.NumInt;
                else if (name == "MaxSpeed")
                    maxSpeed = val.RealValue;
                else if (name == "lwidth")
                    leftWidth = val.RealValue;
                else if (name == "rwidth")
                    rightWidth = val.RealValue;
            }

            token = LookAhead(data, ref pos);
            if (token.Type != Token.TokenType.R_PAREN)
                return null;

            pos += token.Length;
            return new RaceNode(index, p)
                   {
                       MaxSpeed = maxSpeed,
                       LeftWidth = leftWidth,
                       RightWidth = rightWidth
                   };
        }

        private static void EatWhitespaceAndComments(char[] data, ref int pos)
        {
            while (pos < data.Length)
            {
                char c = data[pos];
                if (c == '\t' || c == '\n' || c == '\r' || c == ' ')
                {
                    pos++;
                }
                else if (c == '/')
                {
                    // A '/' that does not start a comment stops whitespace skipping. The lexer
                    // then has no case for '/' and returns INVALID_TOKEN.
                    if (!EatComment(data, ref pos))
                        break;
                }
                else
                {
                    break;
                }
            }
        }

        private static bool EatComment(char[] data, ref int pos)
        {
            if (data[pos] != '/')
                return false;

            char next = data[pos + 1];

            if (next == '/')
            {
                // single line comment
                pos += 2;
                while (pos < data.Length)
                {
                    char c = data[pos];
                    if (c == '\n' || c == '\r')
                    {
                        pos++;
                        return true;
                    }
                    pos++;
                }// after a newline a single line comment is eaten
            }
            else
            if (next == '*')
            {
                // multi line comment
                pos += 2; // skip slashstar
                while (pos < data.Length)
                {
                    char c = data[pos];
                    if (c == '*' && data[pos + 1] == '/')
                    {
                        pos += 2;
                        return true;
                    }
                    pos++;
                }
            }
            else
            {
                // peek-a-boo, that's not a comment at all!
                return false;
            }

            return true;
        }

        /// <summary>
        /// Advances pos past whitespace and comments, then returns the token there without
        /// consuming it, and callers add token.Length to accept it. Repeated calls at the same pos
        /// return the same token.
        /// </summary>
        private Token LookAhead(char[] data, ref int pos)
        {
            return NextToken(data, ref pos);
        }

        /// <summary>
        /// Dispatches on the first character; a NUL character, like the end of the array, gives
        /// END_OF_INPUT.
        /// </summary>
        private Token NextToken(char[] data, ref int pos)
        {
            EatWhitespaceAndComments(data, ref pos);

            Token token = Token.EndOfInput;

            if (pos == data.Length)
                return token;

            char c = data[pos];

            switch (c)
            {
                case '\0':
                    token = Token.EndOfInput;
                    break;
                // NextStringMatch tests only that the letters of null, true or false start here. A
                // word that begins with those letters, such as trueValue, therefore splits into
                // the keyword token and a following identifier.
                case 'n':
                    if (NextStringMatch(data, ref pos, kNullString))
                        token = new Token(Token.TokenType.NULL_TOKEN, pos, 4);
                    else
                        token = ParseIdentifierToken(data, pos);
                    break;
                case 't':
                    if (NextStringMatch(data, ref pos, kTrueString))
                        token = new Token(Token.TokenType.BOOL_TRUE, pos, 4);
                    else
                        token = ParseIdentifierToken(data, pos);
                    break;
                case 'f':
                    if (NextStringMatch(data, ref pos, kFalseString))
                        token = new Token(Token.TokenType.BOOL_FALSE, pos, 5);
                    else
                        token = ParseIdentifierToken(data, pos);
                    break;
                case '[':
                    token = new Token(Token.TokenType.ARRAY_BEGIN, pos, 1);
                    break;
                case ']':
                    token = new Token(Token.TokenType.ARRAY_END, pos, 1);
                    break;
                case ',':
                    token = new Token(Token.TokenType.COMMA, pos, 1);
                    break;
                case '{':
                    token = new Token(Token.TokenType.OBJECT_BEGIN, pos, 1);
                    break;
                case '}':
                    token = new Token(Token.TokenType.OBJECT_END, pos, 1);
                    break;
                case '(':
                    token = new Token(Token.TokenType.L_PAREN, pos, 1);
                    break;
                case ')':
                    token = new Token(Token.TokenType.R_PAREN, pos, 1);
                    break;
                case ':':
                    token = new Token(Token.TokenType.COLON, pos, 1);
                    break;
                // Any of these characters followed by '>' becomes a two-character TO token, which
                // is how -> is read; otherwise a number is scanned from here.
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
                    if (pos + 1 < data.Length)
                    {
                        char next = data[pos + 1];
                        if (next == '>')
                        {
                            token = new Token(Token.TokenType.TO, pos, 2);
                        }
                        else
                            token = ParseNumberToken(data, pos);
                    }
                    else
                        token = ParseNumberToken(data, pos);
                    break;
                case '"':
                    token = ParseStringToken(data, pos);
                    break;
                // Any character not listed is an INVALID_TOKEN, so the read fails there.
                default:
                    if ('A' <= c && c <= 'Z' ||
                        'a' <= c && c <= 'z' ||
                        c == '_')
                    {
                        token = ParseIdentifierToken(data, pos);
                    }
                    else
                    {
                        token = Token.InvalidToken;
                    }
                    break;
            }
            return token;
        }

        /// <summary>
        /// Compares str with data starting at pos and returns false when str would run past the
        /// end; pos is not changed despite being ref.
        /// </summary>
        private static bool NextStringMatch(char[] data, ref int pos, string str)
        {
            if (pos + str.Length > data.Length)
                return false;

            if (str.Length == 0)
                return true;

            char[] chars = str.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                if (data[pos + i] != chars[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the index of the last character in the run of digits, signs, '.', 'e' and 'E'
        /// starting at pos. For -12.5) scanned from 0 it returns 4, the '5'.
        /// </summary>
        private static int GetLastPositionOfNumber(char[] data, int pos)
        {
            int i = pos;
            for (; i < data.Length; i++)
            {
                if ("0123456789+-.eE".IndexOf(data[i]) == -1)
                {
                    // Not a valid number character digit
                    break;
                }
            }
            return i - 1;
        }

        /// <summary>
        /// Scans the number run, then tries an Int32 parse with the invariant culture and falls
        /// back to a double stored as a float. For 42 the token is NUM_INT 42 with Length 2; for
        /// -12.5 it is NUM_REAL -12.5 with Length 5. Text that neither parse accepts gives
        /// INVALID_TOKEN.
        /// </summary>
        private static Token ParseNumberToken(char[] data, int pos)
        {
            if (pos >= data.Length)
                return Token.InvalidToken;

            int lastChar = GetLastPositionOfNumber(data, pos);
            int charLength = (lastChar - pos) + 1;
            string numberSubstring = new string(data, pos, charLength);

            int intVal;
            if (Int32.TryParse(numberSubstring, NumberStyles.Any,
                               CultureInfo.InvariantCulture, out intVal))
            {
                return Token.NumberToken(pos, charLength, intVal);
            }

            double doubleVal;
            if (double.TryParse(numberSubstring,
                                NumberStyles.Any, CultureInfo.InvariantCulture, out doubleVal))
            {
                return Token.NumberToken(pos, charLength, (float)doubleVal);
            }

            return Token.InvalidToken;
        }

        /// <summary>
        /// Called with pos on the opening quote, which is skipped. Characters are copied until the
        /// closing quote, with JSON-style escapes decoded. Length counts source characters from the
        /// opening to the closing quote inclusive, while Text holds the decoded string: for "a\n"
        /// Length is 5 and Text is a followed by a newline. A missing closing quote or an unknown
        /// escape gives INVALID_TOKEN.
        /// </summary>
        protected static Token ParseStringToken(char[] data, int pos)
        {
            Token token = Token.StringToken(pos, 0);

            int lenData = data.Length;
            int index = pos;

            StringBuilder workingString = new StringBuilder();

            char c = data[index++];
            bool done = false;

            while (!done)
            {
                if (index == lenData)
                    break;

                c = data[index++];

                if (c == '"')
                {
                    done = true;
                    break;
                }
                else if (c == '\\')
                {
                    if (index == lenData)
                        break;

                    c = data[index++];
                    if (c == '"')
                        workingString.Append('"');
                    else if (c == '\\')
                        workingString.Append('\\');
                    else if (c == '/')
                        workingString.Append('/');
                    else if (c == 'b')
                        workingString.Append('\b');
                    else if (c == 'f')
                        workingString.Append('\f');
                    else if (c == 'n')
                        workingString.Append('\n');
                    else if (c == 'r')
                        workingString.Append('\r');
                    else if (c == 't')
                        workingString.Append('\t');
                    else if (c == 'u')
                    {
                        int remainingLength = lenData - index;
                        if (remainingLength >= 4)
                        {
                            uint codePoint;
                            if (!(UInt32.TryParse(new string(data, index, 4), NumberStyles.HexNumber,
                                                   CultureInfo.InvariantCulture, out codePoint)))
                            {
                                break;
                            }

                            workingString.Append(Char.ConvertFromUtf32((int)codePoint));
                            index += 4;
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
                }
                else
                {
                    // just a regular character
                    workingString.Append(c);
                }
            }

            // Length and Text are set only for a closed string; otherwise the partial token is
            // discarded.
            if (done)
            {
                token.Text = workingString.ToString();
                token.Length = (index - pos);
            }

            return done ? token : Token.InvalidToken;
        }

        /// <summary>
        /// The scan stops at the end of the input ('\0' past the end is not an identifier char).
        /// </summary>
        private static Token ParseIdentifierToken(char[] data, int pos)
        {
            // Text is built from the first letter or underscore and every following letter, digit
            // or underscore, and Length counts them, e.g. race_nodes: gives Text race_nodes and
            // Length 10.
            Token token = Token.IdentifierToken(pos, 0);
            char c = data[pos];
            if (!IsAlphaOrUnderscore(c))
                return Token.InvalidToken; // first char is a underscore or alpha

            StringBuilder sb = new StringBuilder(BUILDER_CAPACITY);
            do
            {
                token.Length++;
                sb.Append(c);
                c = pos + token.Length < data.Length ? data[pos + token.Length] : '\0';
            } while (IsAlphaBetaOrUnderscore(c));

            token.Text = sb.ToString();

            return token;
        }

        /// <summary>
        /// Only ASCII letters and the underscore count, so other letters cannot start an
        /// identifier.
        /// </summary>
        private static bool IsAlphaOrUnderscore(char c)
        {
            return ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || (c == '_');
        }

        /// <summary>
        /// Adds ASCII digits, which are allowed only after an identifier's first character.
        /// </summary>
        private static bool IsAlphaBetaOrUnderscore(char c)
        {
            if ('0' <= c && c <= '9')
                return true;
            return IsAlphaOrUnderscore(c);
        }

        private static bool ReadHexDigits(char[] data, ref Token token, int digits)
        {
            for (int it = 1; it <= digits; it++)
            {
                char c = data[token.Begin + token.Length + it];
                if ('0' > c || c > '9')
                {
                    if ('a' > c || c > 'f')
                    {
                        if ('A' > c || c > 'F')
                        {
                            return false;
                        }
                    }
                }
            }
            token.Length += digits;
            return true;
        }

        private void SetErrorCode(char[] data, RaceWorldParseError error, int error_pos)
        {
            int l = 1, c = 1;
            for (int i = 0; i < error_pos; i++)
            {
                if (data[i] == '\n')
                {
                    l += 1;
                    c = 1;
                }
                else
                {
                    c += 1;
                }
            }
            this.ErrorCode = error;
        }
    }
}
