using UnityEngine;

public class MyPlayerPrefs
{
    // The array is saved as its values joined by commas.
    public static int[] GetIntArray(string key, int[] defaultValue)
    {
        string saved = PlayerPrefs.GetString(key, string.Empty);
        if(saved == string.Empty)
        {
            return defaultValue;
        }
        return System.Array.ConvertAll(saved.Split(','), int.Parse);
    }
}
