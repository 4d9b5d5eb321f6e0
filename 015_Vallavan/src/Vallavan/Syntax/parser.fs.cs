/*
 * Defines one concrete subclass of token for each token kind listed here, each wrapping a single
 * string given at construction and passing a fixed integer to the shared token base constructor.
 * Data moves one way: code inside the assembly creates a token with its string, a readonly field
 * keeps it, and all classes but T_QUERY hand it back through a read-only Item property. Instances
 * share no state of their own, and no call order matters once a token is built.
 */
namespace Vallavan.Syntax;

#nullable disable warnings

public static partial class Parser
{
    /// This type is the type of tokens accepted by the parser
    public partial class token
    {
        #region T_TESTPAGE
        /// <summary>
        /// Every subclass in this file has the same shape, and the integers passed to base run
        /// consecutively from 88 here to 108 for T_QUERY, one per class with no repeats, while the
        /// class names run in reverse alphabetical order.
        /// </summary>
        public class T_TESTPAGE : token
        {
            /// <summary>
            /// Readonly, so the string cannot change once the constructor finishes; nothing checks
            /// the argument, so a null or empty string is stored as given.
            /// </summary>
            internal readonly string item;

            /// <summary>
            /// Internal, so only code in the same assembly can create this token; the base
            /// constructor receives 88 and runs before this body assigns the field.
            /// </summary>
            internal T_TESTPAGE(string item) : base(88)
            {
                this.item = item;
            }
            
            /// <summary>
            /// Returns the stored reference on every call without copying it, so a null passed to
            /// the constructor comes back as null.
            /// </summary>
            public string Item  => item;
        }
        #endregion
        
        #region T_TEMPORARY
        /// <summary>
        /// Follows the T_TESTPAGE pattern exactly, differing only in the value 89 passed to the
        /// base.
        /// </summary>
        public class T_TEMPORARY : token
        {
            internal readonly string item;

            internal T_TEMPORARY(string item) : base(89)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_TABLEEXTENSION
        public class T_TABLEEXTENSION : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 90, the next value after T_TEMPORARY.
            /// </summary>
            internal T_TABLEEXTENSION(string item) : base(90)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_TABLEELEMENT
        public class T_TABLEELEMENT : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 91 to the base; the string is stored unchanged.
            /// </summary>
            internal T_TABLEELEMENT(string item) : base(91)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_TABLEDATA
        public class T_TABLEDATA : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 92 to the base constructor.
            /// </summary>
            internal T_TABLEDATA(string item) : base(92)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_TABLE
        public class T_TABLE : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 93; this class's Item property differs from most others only in spacing.
            /// </summary>
            internal T_TABLE(string item) : base(93)
            {
                this.item = item;
            }
            
            public string Item => item;
        }
        #endregion
        
        #region T_SYSTEMPART
        public class T_SYSTEMPART : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 94 to the base constructor.
            /// </summary>
            internal T_SYSTEMPART(string item) : base(94)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_SYSTEMACTION
        public class T_SYSTEMACTION : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 95 to the base constructor.
            /// </summary>
            internal T_SYSTEMACTION(string item) : base(95)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_SYSTEM
        public class T_SYSTEM : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 96 to the base constructor.
            /// </summary>
            internal T_SYSTEM(string item) : base(96)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_SUM
        public class T_SUM : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 97 to the base constructor.
            /// </summary>
            internal T_SUM(string item) : base(97)
            {
                this.item = item;
            }
            
            public string Item => item;
        }
        #endregion
        
        #region T_SORTING
        public class T_SORTING : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 98 to the base constructor.
            /// </summary>
            internal T_SORTING(string item) : base(98)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_SEPARATOR
        public class T_SEPARATOR : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 99 to the base constructor.
            /// </summary>
            internal T_SEPARATOR(string item) : base(99)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_SCHEMA
        public class T_SCHEMA : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 100 to the base constructor.
            /// </summary>
            internal T_SCHEMA(string item) : base(100)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_REQUESTPAGE
        public class T_REQUESTPAGE : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 101 to the base constructor.
            /// </summary>
            internal T_REQUESTPAGE(string item) : base(101)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_REPORTEXTENSION
        public class T_REPORTEXTENSION : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 102 to the base constructor.
            /// </summary>
            internal T_REPORTEXTENSION(string item) : base(102)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_REPORT
        public class T_REPORT : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 103 to the base constructor.
            /// </summary>
            internal T_REPORT(string item) : base(103)
            {
                this.item = item;
            }
            
            public string Item => item;
        }
        #endregion
        
        #region T_REPEATER
        public class T_REPEATER : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 104 to the base constructor.
            /// </summary>
            internal T_REPEATER(string item) : base(104)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_REPEAT
        public class T_REPEAT : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 105 to the base constructor.
            /// </summary>
            internal T_REPEAT(string item) : base(105)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_RENDERING
        public class T_RENDERING : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 106 to the base constructor.
            /// </summary>
            internal T_RENDERING(string item) : base(106)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_RECORD
        public class T_RECORD : token
        {
            internal readonly string item;

            /// <summary>
            /// Passes 107, the last value before T_QUERY's 108.
            /// </summary>
            internal T_RECORD(string item) : base(107)
            {
                this.item = item;
            }
            
            public string Item  => item;
        }
        #endregion
        
        #region T_QUERY
        public partial class T_QUERY : token
        {
            /// <summary>
            /// Internal and readonly like its siblings, but this declaration gives it no public
            /// Item property, so within it the string can be read only from code in the same
            /// assembly.
            /// </summary>
            internal readonly string item;

            /// <summary>
            /// Passes 108, the highest value in this file, and stores the string unchecked, so null
            /// is kept as is.
            /// </summary>
            internal T_QUERY(string item) : base(108)
            {
                this.item = item;
            }
        }
        #endregion
    }
}
