/*
 * Base for race-scene UI: a ShowUI flag and an empty UpdateUI that subclasses can override.
 */
using UnityEngine;
using System;

public abstract class IRaceSceneUI
{
    public Boolean ShowUI;

    public virtual void UpdateUI()
    {
    }
}
