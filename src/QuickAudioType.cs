/*
 * Named indexes into SoundManager.uiBtnAudioClip. MENU is the back/return click (the clip the other
 * back buttons play as index 2); WIN is the game-over jingle that WinPanel plays as index 5.
 */

public enum QuickAudioType
{
    MENU = 2,
    WIN = 5
}
