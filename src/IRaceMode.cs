/*
 * One race mode's lifecycle: initialised with a SceneRace, updated each frame, tracking laps and
 * time, then uninitialised.
 */
using UnityEngine;
using RaceTrack;



public interface IRaceMode
{
    void Init(SceneRace scene);
    void Uninit();
    void UpdateMode();
    void UpdateUI();
    int TotalLap();
    void RaceOver(bool over);
    void ReStartGame();
    float LastGameTime { get; set;}
    float TotalTime();
    void BeginCountTime();
    void FinishRace();
}
