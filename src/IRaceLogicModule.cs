/*
 * Controls a race from creation to teardown. It covers the current race type and mode, an online
 * check, and starting and stopping the server loop.
 */
using UnityEngine;
using CyvoRio;

public interface IRaceLogicModule
{
    void CreateGame(int iSceneID);
    void DestroyGame();
    RacingType GetCurrentRaceType();
    void SetCurrentRaceType(RacingType eType);
    bool IsOnlineMode();
    void ServerIsReady();
    void StopServerLoop();
    void StartServerLoop();
    bool IsYouServer();
    void ServerIsFinishRace();

    IRaceMode GetCurrentRaceMode();
}
