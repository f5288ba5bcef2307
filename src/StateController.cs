using UnityEngine;
/// <summary>
/// This Script Control The all State Throught out The Game.
/// </summary>
public class StateController : MonoBehaviour
{
    /// <summary>
    /// GameManager.Update polls GameOver and WinGame every frame. Its KeyControl coroutine sets the
    /// matching IsSafe flag true once the end of the run is handled, which stops further handling.
    /// On a win with KeyCheckIndex 0 it also sets isKeyFound.
    /// </summary>
    public bool isPauseInLoop=false;
    /// <summary>
    /// Controller for Activating GameOver when IsSafeGameOver is equal to false and for MakingKey false.
    /// </summary>
    public bool GameOver = false;
    /// <summary>
    /// This Variable is used for Saftey for game over it activate game.
    /// </summary>
    public bool IsGameOver = false;
    /// <summary>
    /// Main Safety Control save gameover condition not to Activate until its made to false.
    /// </summary>
    public bool IsSafeGameOver = false;
    /// <summary>
    /// Controller for Activating WinGame when IsSafeWinGame is equal to false and to disable all gameobjects instantiated.
    /// </summary>
    public bool WinGame = false;
    /// <summary>
    /// This Variable for saftey for winGame it disabled all related gameobject which we can't destroy.
    /// </summary>
    public bool IsWinGame = false;
    /// <summary>
    /// Main Safety Control save Win Game condition not to Activate until its made to false.
    /// </summary>
    public bool IsSafeWinGame = false;
    /// <summary>
    /// This Variable is used To manage key location when win Game.
    /// </summary>
    public bool isKeyFound = false;
    /// <summary>
    /// This Variable is used To manage ISGAmeOver for saftey.
    /// </summary>
    public bool ReviewedGame = false;
    /// <summary>
    /// This Varibale is user To manage Player when he is in center if player no center then each wallwill tell player to move Center.
    /// </summary>
    public bool IsCharacterInCenter = false;

}
