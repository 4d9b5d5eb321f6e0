/*
 * Orders, hashes and tests equality of VirtualDeclarationKind values, each of whose cases carries
 * one payload. Every method first looks at the case tag. Differing tags decide the comparison by
 * their difference or make the values unequal, and only matching tags go on to the payload. Cases
 * 0 and 1 compare their payloads as bytes or with ==, while cases 2, 3 and the default case hand
 * the payload to its own CompareTo, GetHashCode or Equals together with a comparer. CompareKinds
 * fixes that comparer to the F# generic comparer, whereas CompareKindsWith, HashKind and
 * KindsEqual take it from the caller.
 */
namespace App.Comparison
{
    internal static class VirtualDeclarationKindComparers
    {
        /// <summary>
        /// Orders two kinds first by tag, as CompareKindsWith does, and then by payload when both
        /// share the same case.
        /// </summary>
        internal static int CompareKinds(Vallavan.Index.VirtualDeclarationKind @this, Vallavan.Index.VirtualDeclarationKind obj, Microsoft.FSharp.Core.Unit unitVar) {
          // Differing tags decide the order by themselves, and the result is their raw difference
          // rather than -1 or 1: tag 1 against tag 3 gives -2, so callers should test only the
          // sign.
          if (@this._tag != obj._tag) {
            return @this._tag - obj._tag;
          }
          // The tags are equal here, so casting both arguments to the same case class holds for
          // either one; the default branch handles every tag not listed and treats it as
          // ForSystemField.
          switch (@this.Tag) {
            case 0:
              {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)obj;
                var item = self.item;
                var item2 = other.item;
                // Gives exactly -1, 0 or 1: payloads 5 and 3 give 1 - 0 = 1, and equal payloads
                // give 0 - 0 = 0.
                return ((byte)item > (byte)item2 ? 1 : 0) - ((byte)item < (byte)item2 ? 1 : 0);
            }
            case 1:
              {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)obj;
                var item = self.item;
                var item2 = other.item;
                return ((byte)item > (byte)item2 ? 1 : 0) - ((byte)item < (byte)item2 ? 1 : 0);
            }
            case 2:
              {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)obj;
                // The payload's CompareTo receives the F# generic comparer, so nested values are
                // ordered by F# structural comparison.
                System.Collections.IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                var item = self.item;
                var item2 = other.item;
                return item.CompareTo(item2, genericComparer);
            }
            case 3:
              {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)obj;
                System.Collections.IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                var item = self.item;
                var item2 = other.item;
                return item.CompareTo(item2, genericComparer);
            }
            default:
              {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)obj;
                System.Collections.IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                var item = self.item;
                var item2 = other.item;
                return item.CompareTo(item2, genericComparer);
            }
        }
        }

        /// <summary>
        /// Produces the same ordering as CompareKinds, except that the payloads of cases 2, 3 and
        /// the default case are compared with the caller's comparer. This lets a caller comparing a
        /// larger structure pass its own comparer through. The unit argument is not used.
        /// </summary>
        internal static int CompareKindsWith(System.Collections.IComparer comp, Vallavan.Index.VirtualDeclarationKind @this, Vallavan.Index.VirtualDeclarationKind objTemp, Microsoft.FSharp.Core.Unit unitVar) {
            var tag1 = @this._tag;
          var tag2 = objTemp._tag;

          if (tag1 != tag2) {
            return tag1 - tag2;
          }
          else 
          {
            switch (@this.Tag) {
              case 0: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)objTemp;
                var item = self.item;
                var item2 = other.item;
                return ((byte)item > (byte)item2 ? 1 : 0) - ((byte)item < (byte)item2 ? 1 : 0);
              }
              case 1: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)objTemp;
                var item = self.item;
                var item2 = other.item;
                return ((byte)item > (byte)item2 ? 1 : 0) - ((byte)item < (byte)item2 ? 1 : 0);
              }
              case 2: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)objTemp;
                var item = self.item;
                var item2 = other.item;
                return item.CompareTo(item2, comp);
              }
              case 3: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)objTemp;
                var item = self.item;
                var item2 = other.item;
                return item.CompareTo(item2, comp);
              }
              default: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)objTemp;
                var item = self.item;
                var item2 = other.item;
                return item.CompareTo(item2, comp);
              }
            }
            }
        }

        /// <summary>
        /// Each branch sets num to its case index and returns -1640531527 plus the payload hash
        /// plus (num &lt;&lt; 6) + (num &gt;&gt; 2), so the cases get offsets 0, 64, 128, 192 and
        /// 257. For example, case 3 with a payload hash of 10 gives -1640531527 + 10 + 192 + 0 =
        /// -1640531325.
        /// </summary>
        internal static int HashKind(System.Collections.IEqualityComparer comp, Vallavan.Index.VirtualDeclarationKind @this, Microsoft.FSharp.Core.Unit unitVar) {
            var num = 0;
            
            switch (@this.Tag) {
              case 0: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)@this;
                num = 0;
                var item = self.item;
                // A byte payload hashes as its own numeric value and ignores comp: payload 7 in
                // case 0 gives -1640531527 + 7 = -1640531520.
                return -1640531527 + ((byte)item + (num << 6) + (num >> 2));
              }
              case 1: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)@this;
                num = 1;
                var item = self.item;
                return -1640531527 + ((byte)item + (num << 6) + (num >> 2));
              }
              case 2: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)@this;
                num = 2;
                var item = self.item;
                return -1640531527 + (item.GetHashCode(comp) + (num << 6) + (num >> 2));
              }
              case 3: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)@this;
                num = 3;
                var item = self.item;
                return -1640531527 + (item.GetHashCode(comp) + (num << 6) + (num >> 2));
              }
              default: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)@this;
                // For num 4 the terms are 4 << 6 = 256 and 4 >> 2 = 1, so this is the only case
                // where the right shift adds anything.
                num = 4;
                var item = self.item;
                return -1640531527 + (item.GetHashCode(comp) + (num << 6) + (num >> 2));
              }
            }
            }

        internal static bool KindsEqual(Vallavan.Index.VirtualDeclarationKind @this, Vallavan.Index.VirtualDeclarationKind obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
            
          if (object.ReferenceEquals(obj, null)) {
            return false;
          }
          else 
          {
            var tag1 = @this._tag;
            var tag2 = obj._tag;

            if (tag1 != tag2) {
              return false;
            }
            else 
            {
              switch (@this.Tag) {
              case 0: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForDatabaseTriggerEvent)obj;
                var item = self.item;
                var item2 = other.item;
                return item == item2;
              }
              case 1: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForPageTriggerEvent)obj;
                var item = self.item;
                var item2 = other.item;
                return item == item2;
              }
              case 2: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForControlArea)obj;
                var item = self.item;
                var item2 = other.item;
                return item.Equals(item2, comp);
              }
              case 3: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForActionArea)obj;
                var item = self.item;
                var item2 = other.item;
                return item.Equals(item2, comp);
              }
              default: {
                var self = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)@this;
                var other = (Vallavan.Index.VirtualDeclarationKind.ForSystemField)obj;
                var item = self.item;
                var item2 = other.item;
                // The payload is passed with the static type object, so the Equals overload taking
                // an object and comp is the one bound here.
                return item.Equals((object)item2, comp);
              }
            }
            }
          }
        }
    }
}
