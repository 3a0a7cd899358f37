using System;
using UnityEngine;


/// <summary>
/// A state holding child states, one of them active at a time.
/// </summary>
public abstract class AbstractFSM : AbstractState {
    [SerializeField] private AbstractState initialState;

    private AbstractState currentState;


    public void GotoState<T>() where T : AbstractState {
        GotoState(typeof(T));
    }

    public void GotoState<TState, TData>(TData data) where TState : AbstractStateWithData<TData> where TData : AbstractStateData {
        var state = GetChildState(typeof(TState)) as TState;
        state.SetStateData(data);
        Enter(state);
    }

    public void GotoState(Type stateType) {
        Enter(GetChildState(stateType));
    }

    internal override void ActiveUpdate() {
        base.ActiveUpdate();

        if(currentState != null) {
            currentState.ActiveUpdate();
        }
    }


    /// <summary>
    /// Enters the initial state where one is set; subclasses call this first.
    /// </summary>
    protected override void OnActivate() {
        if(initialState != null) {
            Enter(initialState);
        }
    }

    /// <summary>
    /// Leaving a machine leaves its current state too.
    /// </summary>
    protected override void OnDeactivate() {
        LeaveCurrentState();
    }

    protected override void OnActiveUpdate() {
    }


    private AbstractState GetChildState(Type stateType) {
        foreach(Transform child in transform) {
            var state = child.GetComponent(stateType);
            if(state != null) {
                return state as AbstractState;
            }
        }

        return null;
    }

    private void LeaveCurrentState() {
        if(currentState != null) {
            var state = currentState;
            currentState = null;
            state.Deactivate();
        }
    }

    private void Enter(AbstractState state) {
        LeaveCurrentState();
        currentState = state;
        state.Activate();
    }

    /// <summary>
    /// The top machine enters itself when the scene starts and updates the active states below it.
    /// </summary>
    private void Start() {
        if(fsm == null) {
            Activate();
        }
    }

    private void Update() {
        if(fsm == null && IsActive) {
            ActiveUpdate();
        }
    }
}
