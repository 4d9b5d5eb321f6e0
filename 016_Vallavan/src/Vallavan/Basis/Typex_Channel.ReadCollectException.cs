using System;
using System.Collections.Immutable;

namespace Vallavan.Basis
{
  public static partial class Typex_Channel
  {
    public partial class ChannelReadCollectException<T>
    {
      /// <summary>The channel failed after the items read so far, which the exception keeps.</summary>
      public ChannelReadCollectException(ImmutableArray<T> data, Exception inner)
        : base("The channel closed with an error after " + data.Length + " items were read.", inner)
      {
        this.data = data;
      }
    }
  }
}
