/*
 * Holds string constants for one leaderboard identifier and twelve achievement identifiers, in
 * steps of 100 from 100 to 1200. The class is static and only holds constants, so these values are
 * fixed when the code is compiled and cannot be changed while the game runs.
 */
using UnityEngine;

public static class GPGS_ID {

    public const string leaderboard = "YOUR_LEADERBOARD_ID";

    public const string achievement_100__  = "YOUR_ACHIEVEMENT_100_ID";
    public const string achievement_200__  = "YOUR_ACHIEVEMENT_200_ID";
    public const string achievement_300__  = "YOUR_ACHIEVEMENT_300_ID";
    public const string achievement_400__  = "YOUR_ACHIEVEMENT_400_ID";
    public const string achievement_500__  = "YOUR_ACHIEVEMENT_500_ID";
    public const string achievement_600__  = "YOUR_ACHIEVEMENT_600_ID";
    public const string achievement_700__  = "YOUR_ACHIEVEMENT_700_ID";
    public const string achievement_800__  = "YOUR_ACHIEVEMENT_800_ID";
    public const string achievement_900__  = "YOUR_ACHIEVEMENT_900_ID";
    public const string achievement_1000__ = "YOUR_ACHIEVEMENT_1000_ID";
    public const string achievement_1100__ = "YOUR_ACHIEVEMENT_1100_ID";
    public const string achievement_1200__ = "YOUR_ACHIEVEMENT_1200_ID";
}
