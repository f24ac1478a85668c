/*
 * Action codes 1 to 7, and each of the first five has several alias names. OPER_ANTE and
 * OPER_OPTION have none, and 0 matches no member.
 */
namespace GameProtocol
{
    public enum OperType
    {
        CALL = 1,
        OPER_CALL = CALL,
        OP_CALL = CALL,
        call = CALL,
        RAISE = 2,
        ADD_NOTE = RAISE,
        OP_RAISE = RAISE,
        raise = RAISE,
        CHECK = 3,
        CALL_ZERO = CHECK,
        OPER_CHECK = CHECK,
        OP_CHECK = CHECK,
        FOLD = 4,
        DROP_CARD = FOLD,
        OPER_FOLD = FOLD,
        OP_FOLD = FOLD,
        fold = FOLD,
        ALLIN = 5,
        ALL_IN = ALLIN,
        OPER_ALL_IN = ALLIN,
        OP_ALLIN = ALLIN,
        allin = ALLIN,
        OPER_ANTE = 6,
        OPER_OPTION = 7
    }
}
