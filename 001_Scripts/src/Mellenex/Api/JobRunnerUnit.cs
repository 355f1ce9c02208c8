/*
 * Base for the job runners: it holds a capacity for their native buffers, grows it in fixed steps
 * when the item list outgrows it, rebuilds the buffers and lets the subclass refill them.
 */
namespace Mellenex.Api
{
    /// <summary>
    /// Job更新单元基类，数据容量不足时按步长扩容
    /// </summary>
    public abstract class JobRunnerUnit
    {
        protected int mCurCount = 100;

        protected virtual int mExtendCount { get { return 10; } }

        public virtual int mItemCount { get { return 0; } }

        public abstract void Init();
        public abstract void Dispose();
        protected abstract void CreateJobData(bool isResize = false);
        protected abstract void OnExtendCheckPass();
        public abstract void RunJob();
        public abstract void RunRegular();

        /// 容量不足时扩容并重建数据，发生扩容返回true
        protected bool ExtendCheck()
        {
            // Example with capacity 100 and step 10: 125 items raise it to 110, then 120, then
            // 130, and the buffers are rebuilt once at 130.
            while (mItemCount > mCurCount)
            {
                mCurCount += mExtendCount;
                if (mItemCount <= mCurCount)
                {
                    CreateJobData(true);
                    OnExtendCheckPass();
                    return true;
                }
            }
            return false;
        }
    }
}
