namespace GameProtocol
{
    public enum GameStatus
    {
        Wait = 0,
        SHUFFLE = 1,
        Ready = SHUFFLE,
        PREFLOP = 2,
        gamepreflop = PREFLOP,
        Running = PREFLOP,
        GAMESTATUS_FAPAI = PREFLOP,
        DEAL1 = 3,
        gameflop = DEAL1,
        Ending = DEAL1,
        // insurance bought after the flop, on the turn card
        FLOP = 4,
        turninsurance = FLOP,
        TURN = 5,
        // insurance bought after the turn, on the river card
        TURN_INSURANCE = 6,
        riverinsurance = TURN_INSURANCE,
        RIVER = 7,
        ENDED = 8,
        GAMESTATUS_FINISH = ENDED,
        GameStatus_GameEnd = ENDED,
        showcard = ENDED,
        ClassicUpdateDesk = ENDED,
        ST_GAME_INC_BET = ENDED
    }
}
