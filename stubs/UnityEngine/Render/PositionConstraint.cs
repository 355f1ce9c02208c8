// Stand-in for UnityEngine.Animations' PositionConstraint: while active, Physics.Simulate moves the object to the
// weighted position of its sources.
namespace UnityEngine.Animations
{
    public struct ConstraintSource
    {
        public Transform sourceTransform;
        public float weight;
    }

    public class PositionConstraint : Behaviour
    {
        public bool constraintActive;
        ConstraintSource[] mSources = new ConstraintSource[0];

        public void SetSource(int index, ConstraintSource source)
        {
            // a new array each time, so that a copy made by Instantiate never shares it
            var sources = new ConstraintSource[System.Math.Max(mSources.Length, index + 1)];
            mSources.CopyTo(sources, 0);
            sources[index] = source;
            mSources = sources;
        }

        internal void Apply()
        {
            if (!constraintActive || !enabled)
            {
                return;
            }
            Vector3 sum = Vector3.zero;
            float total = 0f;
            foreach (var s in mSources)
            {
                if (s.sourceTransform != null && s.weight > 0f)
                {
                    sum += s.sourceTransform.position * s.weight;
                    total += s.weight;
                }
            }
            if (total > 0f)
            {
                transform.position = sum / total;
            }
        }
    }
}
