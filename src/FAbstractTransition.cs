/*
 * Records a transition's source state, the machine taken from that source, and either one target
 * state or a list of targets; it only stores and returns these values.
 */
using System.Collections;
using UnityEngine;

public class FAbstractTransition
{
    private FStateMachine m_Machine;

    private FState m_Sourcestate;

    private FAbstractState m_Targetstate;

    private ArrayList m_Targetlist;

    public FAbstractTransition(FState sourceState)
    {
        m_Sourcestate = sourceState;
        m_Machine = sourceState.m_Machine;
    }

    public FStateMachine Machine()
    {
        return m_Machine;
    }

    public void SetTargetState(FAbstractState target)
    {
        m_Targetstate = target;
    }

    public void SetTargetStates(ArrayList targets)
    {
        // Keeps a shallow copy, so later changes to the caller's list do not alter the stored
        // targets.
        m_Targetlist = targets.Clone() as ArrayList;
    }

    public FState SourceState()
    {
        return m_Sourcestate;
    }

    public FAbstractState TargetState()
    {
        return m_Targetstate;
    }

    public ArrayList TargetStates()
    {
        return m_Targetlist;
    }
}
