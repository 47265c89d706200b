/*
 * Named indexes into SoundManager.uiBtnAudioClip. MENU is the back/return click; WIN is the
 * game-over jingle that WinPanel plays.
 */

public enum QuickAudioType
{
    MENU = 2,
    WIN = 5
}
