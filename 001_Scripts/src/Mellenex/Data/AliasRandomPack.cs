/*
 * Weighted random picking with the alias method. The constructor splits the weights into
 * equal-probability columns once. After that, Get costs one uniform index plus one coin flip.
 */
using System.Collections.Generic;

namespace Mellenex.Data
{
    //带权重的随机单元
    public struct AliasRandomUnit
    {
        public int mValue;
        public int mWeight;

        public AliasRandomUnit(int value, int weight)
        {
            mValue = value;
            mWeight = weight;
        }
    }

    /// <summary>
    /// 别名法（Alias Method）按权重随机，O(1) 抽取
    /// </summary>
    public class AliasRandomPack
    {
        private readonly int[] mValues;
        private readonly float[] mProb;
        private readonly int[] mAlias;

        public AliasRandomPack(List<AliasRandomUnit> units)
        {
            int n = units.Count;
            mValues = new int[n];
            mProb = new float[n];
            mAlias = new int[n];
            float total = 0;
            foreach (var unit in units)
            {
                total += unit.mWeight;
            }

            var small = new Stack<int>();
            var large = new Stack<int>();
            for (int i = 0; i < n; i++)
            {
                mValues[i] = units[i].mValue;
                // Scaling by n makes the average column 1, so weights 1 and 3 give 0.5 and 1.5.
                mProb[i] = units[i].mWeight * n / total;
                (mProb[i] < 1 ? small : large).Push(i);
            }

            while (small.Count > 0 && large.Count > 0)
            {
                int s = small.Pop();
                int l = large.Pop();
                mAlias[s] = l;
                // The large column gives away what fills the small one. With 0.5 and 1.5, column 0
                // aliases to column 1, whose prob drops to 1.0 and moves to the large stack.
                mProb[l] -= 1 - mProb[s];
                (mProb[l] < 1 ? small : large).Push(l);
            }

            // Leftover columns are set to exactly 1 so that a pick landing on them always returns
            // their own value.
            foreach (var i in small)
            {
                mProb[i] = 1;
            }
            foreach (var i in large)
            {
                mProb[i] = 1;
            }
        }

        public int Get()
        {
            int i = UnityEngine.Random.Range(0, mValues.Length);
            // In the example, value 0 comes out 0.5 × 0.5 = 25% of the time and value 1 the other
            // 75%.
            return UnityEngine.Random.value < mProb[i] ? mValues[i] : mValues[mAlias[i]];
        }
    }
}
