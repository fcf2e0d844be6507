/*
 * Static fields holding one char code for each of the two players.
 */
using UnityEngine;

public static class PlayerToUse{
    public static char player1;
    public static char player2;
}
