using System;
using Microsoft.FSharp.Core;
using Token = Vallavan.Syntax.Parser.token;

public static partial class LexerHelper
{
    [Serializable]
    internal sealed class EnumLiteralTokenMaker : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMaker Instance = new EnumLiteralTokenMaker();
    }

    [Serializable]
    internal sealed class StringLiteralTokenMaker : FSharpFunc<string, Token>
    {
        internal StringLiteralTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMaker Instance = new StringLiteralTokenMaker();
    }

    [Serializable]
    internal sealed class PageFieldReferenceTokenMaker : FSharpFunc<string, Token>
    {
        internal PageFieldReferenceTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_PAGEFIELDREFERENCE(item);
        }

        internal static readonly PageFieldReferenceTokenMaker Instance = new PageFieldReferenceTokenMaker();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenBuilder : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenBuilder()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenBuilder Instance = new EnumLiteralTokenBuilder();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenCreator : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenCreator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenCreator Instance = new EnumLiteralTokenCreator();
    }

    [Serializable]
    internal sealed class StringLiteralTokenBuilder : FSharpFunc<string, Token>
    {
        internal StringLiteralTokenBuilder()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenBuilder Instance = new StringLiteralTokenBuilder();
    }

    [Serializable]
    internal sealed class MemberReferenceTokenMaker : FSharpFunc<string, Token>
    {
        internal MemberReferenceTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_MEMBERREFERENCE(item);
        }

        internal static readonly MemberReferenceTokenMaker Instance = new MemberReferenceTokenMaker();
    }

    [Serializable]
    internal sealed class StringLiteralTokenCreator : FSharpFunc<string, Token>
    {
        internal StringLiteralTokenCreator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenCreator Instance = new StringLiteralTokenCreator();
    }

    [Serializable]
    internal sealed class ClientSideBooleanExpressionTokenMaker : FSharpFunc<string, Token>
    {
        internal ClientSideBooleanExpressionTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(item);
        }

        internal static readonly ClientSideBooleanExpressionTokenMaker Instance = new ClientSideBooleanExpressionTokenMaker();
    }

    [Serializable]
    internal sealed class BooleanTokenMaker : FSharpFunc<string, Token>
    {
        internal BooleanTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMaker Instance = new BooleanTokenMaker();
    }

    [Serializable]
    internal sealed class BooleanTokenBuilder : FSharpFunc<string, Token>
    {
        internal BooleanTokenBuilder()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenBuilder Instance = new BooleanTokenBuilder();
    }

    [Serializable]
    internal sealed class StringLiteralTokenProducer : FSharpFunc<string, Token>
    {
        internal StringLiteralTokenProducer()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenProducer Instance = new StringLiteralTokenProducer();
    }

    [Serializable]
    internal sealed class ImageTokenMaker : FSharpFunc<string, Token>
    {
        internal ImageTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_IMAGE(item);
        }

        internal static readonly ImageTokenMaker Instance = new ImageTokenMaker();
    }

    [Serializable]
    internal sealed class CommaSeparatedStringsTokenMaker : FSharpFunc<string, Token>
    {
        internal CommaSeparatedStringsTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(item);
        }

        internal static readonly CommaSeparatedStringsTokenMaker Instance = new CommaSeparatedStringsTokenMaker();
    }

    [Serializable]
    internal sealed class InterfaceImplementationsTokenMaker : FSharpFunc<string, Token>
    {
        internal InterfaceImplementationsTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS(item);
        }

        internal static readonly InterfaceImplementationsTokenMaker Instance = new InterfaceImplementationsTokenMaker();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenProducer : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenProducer()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenProducer Instance = new EnumLiteralTokenProducer();
    }

    [Serializable]
    internal sealed class BooleanTokenCreator : FSharpFunc<string, Token>
    {
        internal BooleanTokenCreator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenCreator Instance = new BooleanTokenCreator();
    }

    [Serializable]
    internal sealed class BooleanTokenProducer : FSharpFunc<string, Token>
    {
        internal BooleanTokenProducer()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenProducer Instance = new BooleanTokenProducer();
    }

    [Serializable]
    internal sealed class CommaSeparatedFieldsTokenMaker : FSharpFunc<string, Token>
    {
        internal CommaSeparatedFieldsTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(item);
        }

        internal static readonly CommaSeparatedFieldsTokenMaker Instance = new CommaSeparatedFieldsTokenMaker();
    }

    [Serializable]
    internal sealed class CommaSeparatedReferencesTokenMaker : FSharpFunc<string, Token>
    {
        internal CommaSeparatedReferencesTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_COMMASEPARATEDREFERENCES(item);
        }

        internal static readonly CommaSeparatedReferencesTokenMaker Instance = new CommaSeparatedReferencesTokenMaker();
    }

    [Serializable]
    internal sealed class IntegerExpressionTokenMaker : FSharpFunc<string, Token>
    {
        internal IntegerExpressionTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INTEGEREXPRESSION(item);
        }

        internal static readonly IntegerExpressionTokenMaker Instance = new IntegerExpressionTokenMaker();
    }

    [Serializable]
    internal sealed class CommaSeparatedEnumLiteralsTokenMaker : FSharpFunc<string, Token>
    {
        internal CommaSeparatedEnumLiteralsTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS(item);
        }

        internal static readonly CommaSeparatedEnumLiteralsTokenMaker Instance = new CommaSeparatedEnumLiteralsTokenMaker();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenEmitter : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenEmitter()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenEmitter Instance = new EnumLiteralTokenEmitter();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenGenerator : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenGenerator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenGenerator Instance = new EnumLiteralTokenGenerator();
    }

    [Serializable]
    internal sealed class LiteralOrEnumLiteralTokenMaker : FSharpFunc<string, Token>
    {
        internal LiteralOrEnumLiteralTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_LITERALORENUMLITERAL(item);
        }

        internal static readonly LiteralOrEnumLiteralTokenMaker Instance = new LiteralOrEnumLiteralTokenMaker();
    }

    [Serializable]
    internal sealed class BooleanTokenEmitter : FSharpFunc<string, Token>
    {
        internal BooleanTokenEmitter()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenEmitter Instance = new BooleanTokenEmitter();
    }

    [Serializable]
    internal sealed class BooleanTokenGenerator : FSharpFunc<string, Token>
    {
        internal BooleanTokenGenerator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenGenerator Instance = new BooleanTokenGenerator();
    }

    [Serializable]
    internal sealed class LabelTokenMaker : FSharpFunc<string, Token>
    {
        internal LabelTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_LABEL(item);
        }

        internal static readonly LabelTokenMaker Instance = new LabelTokenMaker();
    }

    [Serializable]
    internal sealed class MultiLanguageTokenMaker : FSharpFunc<string, Token>
    {
        internal MultiLanguageTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_MULTILANGUAGE(item);
        }

        internal static readonly MultiLanguageTokenMaker Instance = new MultiLanguageTokenMaker();
    }

    [Serializable]
    internal sealed class BooleanTokenSource : FSharpFunc<string, Token>
    {
        internal BooleanTokenSource()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenSource Instance = new BooleanTokenSource();
    }

    [Serializable]
    internal sealed class BooleanTokenSupplier : FSharpFunc<string, Token>
    {
        internal BooleanTokenSupplier()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenSupplier Instance = new BooleanTokenSupplier();
    }

    [Serializable]
    internal sealed class BooleanTokenProvider : FSharpFunc<string, Token>
    {
        internal BooleanTokenProvider()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenProvider Instance = new BooleanTokenProvider();
    }

    [Serializable]
    internal sealed class StringLiteralTokenEmitter : FSharpFunc<string, Token>
    {
        internal StringLiteralTokenEmitter()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenEmitter Instance = new StringLiteralTokenEmitter();
    }

    [Serializable]
    internal sealed class DataItemLinkTokenMaker : FSharpFunc<string, Token>
    {
        internal DataItemLinkTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_DATAITEMLINK(item);
        }

        internal static readonly DataItemLinkTokenMaker Instance = new DataItemLinkTokenMaker();
    }

    [Serializable]
    internal sealed class MemberReferenceTokenBuilder : FSharpFunc<string, Token>
    {
        internal MemberReferenceTokenBuilder()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_MEMBERREFERENCE(item);
        }

        internal static readonly MemberReferenceTokenBuilder Instance = new MemberReferenceTokenBuilder();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory23 : FSharpFunc<string, Token>
    {
        internal BooleanTokenFactory23()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenFactory23 Instance = new BooleanTokenFactory23();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper : FSharpFunc<string, Token>
    {
        internal BooleanTokenMapper()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper Instance = new BooleanTokenMapper();
    }

    [Serializable]
    internal sealed class BooleanTokenConverter : FSharpFunc<string, Token>
    {
        internal BooleanTokenConverter()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenConverter Instance = new BooleanTokenConverter();
    }

    [Serializable]
    internal sealed class BooleanTokenWrapper : FSharpFunc<string, Token>
    {
        internal BooleanTokenWrapper()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenWrapper Instance = new BooleanTokenWrapper();
    }

    [Serializable]
    internal sealed class BooleanTokenBinder : FSharpFunc<string, Token>
    {
        internal BooleanTokenBinder()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenBinder Instance = new BooleanTokenBinder();
    }

    [Serializable]
    internal sealed class ReferenceTokenMaker : FSharpFunc<string, Token>
    {
        internal ReferenceTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_REFERENCE(item);
        }

        internal static readonly ReferenceTokenMaker Instance = new ReferenceTokenMaker();
    }

    [Serializable]
    internal sealed class BooleanTokenResolver : FSharpFunc<string, Token>
    {
        internal BooleanTokenResolver()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenResolver Instance = new BooleanTokenResolver();
    }

    [Serializable]
    internal sealed class BooleanTokenLoader : FSharpFunc<string, Token>
    {
        internal BooleanTokenLoader()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenLoader Instance = new BooleanTokenLoader();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenSource : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenSource()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenSource Instance = new EnumLiteralTokenSource();
    }

    [Serializable]
    internal sealed class Int32LiteralTokenMaker : FSharpFunc<string, Token>
    {
        internal Int32LiteralTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenMaker Instance = new Int32LiteralTokenMaker();
    }

    [Serializable]
    internal sealed class Int32LiteralTokenBuilder : FSharpFunc<string, Token>
    {
        internal Int32LiteralTokenBuilder()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenBuilder Instance = new Int32LiteralTokenBuilder();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenSupplier : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenSupplier()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenSupplier Instance = new EnumLiteralTokenSupplier();
    }

    [Serializable]
    internal sealed class LiteralTokenMaker : FSharpFunc<string, Token>
    {
        internal LiteralTokenMaker()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_LITERAL(item);
        }

        internal static readonly LiteralTokenMaker Instance = new LiteralTokenMaker();
    }

    [Serializable]
    internal sealed class Int32LiteralTokenCreator : FSharpFunc<string, Token>
    {
        internal Int32LiteralTokenCreator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenCreator Instance = new Int32LiteralTokenCreator();
    }

    [Serializable]
    internal sealed class Int32LiteralTokenProducer : FSharpFunc<string, Token>
    {
        internal Int32LiteralTokenProducer()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenProducer Instance = new Int32LiteralTokenProducer();
    }

    [Serializable]
    internal sealed class Int32LiteralTokenEmitter : FSharpFunc<string, Token>
    {
        internal Int32LiteralTokenEmitter()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenEmitter Instance = new Int32LiteralTokenEmitter();
    }

    [Serializable]
    internal sealed class Int32LiteralTokenGenerator : FSharpFunc<string, Token>
    {
        internal Int32LiteralTokenGenerator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenGenerator Instance = new Int32LiteralTokenGenerator();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenProvider : FSharpFunc<string, Token>
    {
        internal EnumLiteralTokenProvider()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenProvider Instance = new EnumLiteralTokenProvider();
    }

    [Serializable]
    internal sealed class StringLiteralTokenGenerator : FSharpFunc<string, Token>
    {
        internal StringLiteralTokenGenerator()
        {
        }

        public override Token Invoke(string item)
        {
            return Token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenGenerator Instance = new StringLiteralTokenGenerator();
    }
}
