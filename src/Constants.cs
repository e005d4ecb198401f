public class Constants
{
    // Game state shared by the scripts; GameManager resets the flags at each level's start.
    public static bool isMissionComplete;
    public static bool isGameOver;
    public static bool isGamePause;
    public static int totalMissions;
    public static int gameOverReason;

    // Inputs from the HUD sliders: steering 0 (left) to 1 (right), accel 0 to 25.
    public static float steeringInput;
    public static float accelInput;

    // Three levels, one gameplay scene each.
    public static int totalLevels = 3;
    public static int selectedLevel;
    public static int scenetoload;
    public static int[] starsPerLevel = new int[3];
    public static int[] timePerLevel = { 90, 75, 60 };
}
