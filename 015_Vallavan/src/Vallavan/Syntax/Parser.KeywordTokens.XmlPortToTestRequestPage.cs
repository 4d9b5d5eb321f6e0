/*
 * Defines twenty-one nested subclasses of Parser.token, each pairing one fixed integer with a
 * string. Every class has the same shape. An internal constructor takes the string, stores it in a
 * readonly field, and passes a class-specific constant to the base token constructor. A public
 * read-only Item property then returns the stored string. The constants run consecutively from 67
 * for T_XMLPORT to 87 for T_TESTREQUESTPAGE, so the class alone fixes a token's number, while the
 * string comes from the creating code.
 */
namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public partial class token
        {
            public class T_XMLPORT : Parser.token
            {
                /// <summary>
                /// Assigned once by the constructor and never changed afterwards. There is no null
                /// check, so a null argument stays null and Item then returns null.
                /// </summary>
                internal readonly string item;

                /// <summary>
                /// Being internal, this constructor can only be called from inside the same
                /// assembly: outside code can read these tokens but cannot create them. The 67
                /// passed to base is what separates T_XMLPORT from its siblings, which pass 68
                /// through 87.
                /// </summary>
                internal T_XMLPORT(string item) : base(67)
                {
                    this.item = item;
                }

                /// <summary>
                /// Returns exactly the string given to the constructor, so two T_XMLPORT instances
                /// both carry 67 but may differ in Item.
                /// </summary>
                public string Item
                {
                    get { return item; }
                }
            }

            public class T_WITH : Parser.token
            {
                internal readonly string item;

                /// <summary>
                /// 68 is one above T_XMLPORT's 67. Reusing another class's number here would make
                /// the two classes indistinguishable by the value handed to base.
                /// </summary>
                internal T_WITH(string item) : base(68)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_WHILE : Parser.token
            {
                internal readonly string item;

                internal T_WHILE(string item) : base(69)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_WHERE : Parser.token
            {
                internal readonly string item;

                internal T_WHERE(string item) : base(70)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// T_VIEWS passes 71 and T_VIEW passes 72, so the singular and plural forms are
            /// separate types with separate numbers.
            /// </summary>
            public class T_VIEWS : Parser.token
            {
                internal readonly string item;

                internal T_VIEWS(string item) : base(71)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_VIEW : Parser.token
            {
                internal readonly string item;

                internal T_VIEW(string item) : base(72)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Like its siblings, T_VAR adds nothing beyond the string; the classes differ only in
            /// their type and constant, here 73.
            /// </summary>
            public class T_VAR : Parser.token
            {
                internal readonly string item;

                internal T_VAR(string item) : base(73)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_VALUE : Parser.token
            {
                internal readonly string item;

                internal T_VALUE(string item) : base(74)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_USING : Parser.token
            {
                internal readonly string item;

                internal T_USING(string item) : base(75)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// T_USERCONTROL takes 76, between T_USING's 75 and T_UPPERLIMIT's 77.
            /// </summary>
            public class T_USERCONTROL : Parser.token
            {
                internal readonly string item;

                internal T_USERCONTROL(string item) : base(76)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_UPPERLIMIT : Parser.token
            {
                internal readonly string item;

                internal T_UPPERLIMIT(string item) : base(77)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_UNTIL : Parser.token
            {
                internal readonly string item;

                internal T_UNTIL(string item) : base(78)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_TYPE : Parser.token
            {
                internal readonly string item;

                internal T_TYPE(string item) : base(79)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// T_TRUE stores its text as a string, and Item returns that string unchanged; nothing
            /// in this class turns it into a bool.
            /// </summary>
            public class T_TRUE : Parser.token
            {
                internal readonly string item;

                internal T_TRUE(string item) : base(80)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_TRIGGER : Parser.token
            {
                internal readonly string item;

                internal T_TRIGGER(string item) : base(81)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// ToToken does not follow the T_ naming pattern, yet it has the same shape as the
            /// others and passes 82, between T_TRIGGER's 81 and T_THEN's 83.
            /// </summary>
            public class ToToken : Parser.token
            {
                internal readonly string item;

                internal ToToken(string item) : base(82)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_THEN : Parser.token
            {
                internal readonly string item;

                internal T_THEN(string item) : base(83)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_TEXTELEMENT : Parser.token
            {
                internal readonly string item;

                internal T_TEXTELEMENT(string item) : base(84)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// T_TEXTCONST passes 85, between T_TEXTELEMENT's 84 and T_TEXTATTRIBUTE's 86, so these
            /// three similarly named classes still carry distinct numbers.
            /// </summary>
            public class T_TEXTCONST : Parser.token
            {
                internal readonly string item;

                internal T_TEXTCONST(string item) : base(85)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            public class T_TEXTATTRIBUTE : Parser.token
            {
                internal readonly string item;

                internal T_TEXTATTRIBUTE(string item) : base(86)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// T_TESTREQUESTPAGE closes the run with 87, the highest constant passed to base in
            /// this group.
            /// </summary>
            public class T_TESTREQUESTPAGE : Parser.token
            {
                internal readonly string item;

                /// <summary>
                /// As in every class here, item is assigned once in this constructor and is the
                /// only per-instance state.
                /// </summary>
                internal T_TESTREQUESTPAGE(string item) : base(87)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }
        }
    }
}
