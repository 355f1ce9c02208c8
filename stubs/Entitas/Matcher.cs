// Stand-in for Entitas' Matcher: AllOf/AnyOf/NoneOf component-index conditions that decide group membership;
// equal matchers share one group in a context.
using System.Linq;

namespace Entitas
{
    /// <summary>
    /// Each condition list is kept sorted and free of duplicates, and two matchers count as equal
    /// when all three lists are equal.
    /// </summary>
    public interface IMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface INoneOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity
    {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity
    {
        INoneOfMatcher<TEntity> NoneOf(params int[] indices);
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity
    {
        IAnyOfMatcher<TEntity> AnyOf(params int[] indices);
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] mAllOf;
        int[] mAnyOf;
        int[] mNoneOf;
        int[] mIndices;

        public string[] componentNames { get; set; }

        public int[] indices => mIndices ??= Merge(mAllOf, mAnyOf, mNoneOf);

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { mAllOf = Merge(indices) };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            return new Matcher<TEntity> { mAllOf = Merge(matchers), componentNames = NamesOf(matchers) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices)
        {
            return new Matcher<TEntity> { mAnyOf = Merge(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers)
        {
            return new Matcher<TEntity> { mAnyOf = Merge(matchers), componentNames = NamesOf(matchers) };
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params int[] indices)
        {
            mAnyOf = Merge(indices);
            mIndices = null;
            return this;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers)
        {
            componentNames ??= NamesOf(matchers);
            return ((IAllOfMatcher<TEntity>)this).AnyOf(Merge(matchers));
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices)
        {
            mNoneOf = Merge(indices);
            mIndices = null;
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers)
        {
            componentNames ??= NamesOf(matchers);
            return NoneOf(Merge(matchers));
        }

        public bool Matches(TEntity entity)
        {
            return (mAllOf == null || entity.HasComponents(mAllOf))
                && (mAnyOf == null || entity.HasAnyComponent(mAnyOf))
                && (mNoneOf == null || !entity.HasAnyComponent(mNoneOf));
        }

        static int[] Merge(params int[][] parts)
        {
            return parts.Where(p => p != null).SelectMany(p => p).Distinct().OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// This stub merges every index of every matcher given, while Entitas throws a
        /// MatcherException when a matcher passed here has other than exactly one index.
        /// </summary>
        static int[] Merge(IMatcher<TEntity>[] matchers)
        {
            return Merge(matchers.Select(m => m.indices).ToArray());
        }

        static string[] NamesOf(IMatcher<TEntity>[] matchers)
        {
            return matchers.OfType<Matcher<TEntity>>().Select(m => m.componentNames).FirstOrDefault(n => n != null);
        }

        static bool Same(int[] a, int[] b)
        {
            return a == null ? b == null : b != null && a.SequenceEqual(b);
        }

        public override bool Equals(object obj)
        {
            return obj is Matcher<TEntity> m && Same(mAllOf, m.mAllOf) && Same(mAnyOf, m.mAnyOf) && Same(mNoneOf, m.mNoneOf);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (var part in new[] { mAllOf, mAnyOf, mNoneOf })
            {
                hash = hash * 31 + (part == null ? 0 : part.Aggregate(part.Length, (h, i) => h * 23 + i + 1));
            }
            return hash;
        }
    }
}
