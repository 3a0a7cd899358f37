using System.Collections;
using UnityEngine;


public abstract class AbstractStateData {
}


public abstract class AbstractState : MonoBehaviour {
    /// <summary>
    /// The nearest machine above this state; the top machine has none.
    /// </summary>
    protected AbstractFSM fsm;
    protected float timeInState;


    public bool IsActive { get; private set; }


    private Coroutine stateCoroutine;


    /// <summary>
    /// Resets the time in state, then runs OnActivate and starts StateCoroutine.
    /// </summary>
    internal void Activate() {
        IsActive = true;
        timeInState = 0;
        OnActivate();
        stateCoroutine = StartCoroutine(StateCoroutine());
    }

    /// <summary>
    /// Stops StateCoroutine, which may be the caller, then runs OnDeactivate.
    /// </summary>
    internal void Deactivate() {
        IsActive = false;
        StopCoroutine(stateCoroutine);
        OnDeactivate();
    }

    /// <summary>
    /// Called by the machine above once a frame while this state is active.
    /// </summary>
    internal virtual void ActiveUpdate() {
        timeInState += Time.deltaTime;
        OnActiveUpdate();
    }


    protected abstract void OnActivate();

    protected abstract void OnDeactivate();

    protected abstract void OnActiveUpdate();

    protected virtual IEnumerator StateCoroutine() {
        yield break;
    }


    private void Awake() {
        fsm = transform.parent == null ? null : transform.parent.GetComponentInParent<AbstractFSM>();
    }
}


public abstract class AbstractStateWithData<TData> : AbstractState where TData : AbstractStateData {
    protected TData stateData;


    /// <summary>
    /// Set by the machine before the state is entered.
    /// </summary>
    public void SetStateData(TData data) {
        stateData = data;
    }
}
