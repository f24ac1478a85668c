// 状态机的状态接口：FSM<T> 在切换时调用 Enter/Exit，每帧调用 Execute
public interface IFSMState<T>
{
    void Enter(T ent);

    void Execute(T ent);

    void Exit(T ent);
}
