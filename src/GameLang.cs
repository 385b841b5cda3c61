/*
 * Static settings shared across scenes: menu writes Lid, and the help screens compare it with
 * chine and japan.
 */
using UnityEngine;

public static class  GameLang {

     [System.NonSerialized]
    public static int Lid;
     [System.NonSerialized]
    public static string GameID = "us.velbero.Frodo";
    [System.NonSerialized]
    public static string GameIntID = "1";
    [System.NonSerialized]
    public static string VerIntID = "1.0";
    [System.NonSerialized]
    public static int Platform = 3;
    [System.NonSerialized]
    public static string statsURL = "http://velbero.example/app/stat.php?";
    [System.NonSerialized]
    public static string abuseURL = "http://velbero.example/app/abuse.php";
    [System.NonSerialized]
    public static string tellID = SystemInfo.deviceUniqueIdentifier;
    [System.NonSerialized]
    public static int chine = 8;
    [System.NonSerialized]
    public static int japan = 9;
}
