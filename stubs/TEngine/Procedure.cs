// Stand-in for TEngine's procedures: ProcedureBase (OnEnter, OnUpdate each frame, ChangeState<T>),
// IFsm<IProcedureManager> and the procedure module that the start enters (StartProcedure<T>).
namespace TEngine
{
    /// <summary>
    /// ChangeState makes a fresh procedure each time and calls only its OnEnter, the previous one
    /// gets no further call, and OnUpdate runs from the driver's frame update.
    /// </summary>
    public interface IProcedureManager
    {
        ProcedureBase CurrentProcedure { get; }
    }

    public interface IFsm<T> where T : class
    {
        T Owner { get; }

        void ChangeState<TState>() where TState : ProcedureBase, new();
    }

    public abstract class ProcedureBase
    {
        protected virtual void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
        }

        protected virtual void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
        }

        internal void Enter(IFsm<IProcedureManager> fsm) => OnEnter(fsm);

        internal void Tick(IFsm<IProcedureManager> fsm) => OnUpdate(fsm, UnityEngine.Time.deltaTime, UnityEngine.Time.unscaledDeltaTime);

        protected void ChangeState<TState>(IFsm<IProcedureManager> procedureOwner) where TState : ProcedureBase, new()
        {
            procedureOwner.ChangeState<TState>();
        }
    }

    public class ProcedureModule : IProcedureManager, IFsm<IProcedureManager>
    {
        public ProcedureBase CurrentProcedure { get; private set; }

        IProcedureManager IFsm<IProcedureManager>.Owner => this;

        public void StartProcedure<T>() where T : ProcedureBase, new()
        {
            Driver.Ensure();
            ((IFsm<IProcedureManager>)this).ChangeState<T>();
        }

        void IFsm<IProcedureManager>.ChangeState<TState>()
        {
            CurrentProcedure = new TState();
            CurrentProcedure.Enter(this);
        }

        internal void Update()
        {
            CurrentProcedure?.Tick(this);
        }
    }
}
