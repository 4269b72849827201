/*
 * Static wrapper over PlayerPrefs that keeps the user's name, ID, email address and password under
 * four keys. The values are stored as given. Each getter throws InvalidOperationException when its
 * key is missing, so callers can check IsUserDataExisting first.
 */
using System;
using UnityEngine;

public class UserData
{
    /// <summary>
    /// These key strings locate previously saved values, so changing one stops earlier data from
    /// being found.
    /// </summary>
    private const string userNameKey = "userName";
    private const string userIdKey = "UserId";
    private const string userEmailAddressKey = "UserEmailAddress";
    private const string userPasswordKey = "UserPassword";

    public static string GetUserName()
    {
        if (!PlayerPrefs.HasKey(userNameKey))
        {
            // Throws instead of returning PlayerPrefs' default for a missing key.
            throw new InvalidOperationException("User name has not been set yet!");
        }

        return PlayerPrefs.GetString(userNameKey);
    }

    public static void SetUserName(string name)
    {
        PlayerPrefs.SetString(userNameKey, name);
    }

    public static int GetUserId()
    {
        if (!PlayerPrefs.HasKey(userIdKey))
        {
            throw new InvalidOperationException("User ID has not been set yet!");
        }

        // The ID is stored as an int, so it must be read with GetInt rather than GetString.
        return PlayerPrefs.GetInt(userIdKey);
    }

    public static void SetUserId(int id)
    {
        PlayerPrefs.SetInt(userIdKey, id);
    }

    public static string GetUserEmailAddress()
    {
        if (!PlayerPrefs.HasKey(userEmailAddressKey))
        {
            throw new InvalidOperationException("User Mail Address has not been set yet!");
        }

        return PlayerPrefs.GetString(userEmailAddressKey);
    }

    public static void SetUserEmailAdress(string mail)
    {
        PlayerPrefs.SetString(userEmailAddressKey, mail);
    }

    public static string GetUserPassword()
    {
        if (!PlayerPrefs.HasKey(userPasswordKey))
        {
            throw new InvalidOperationException("User Password has not been set yet!");
        }

        return PlayerPrefs.GetString(userPasswordKey);
    }

    public static void SetUserPassword(string password)
    {
        PlayerPrefs.SetString(userPasswordKey, password);
    }

    /// <summary>
    /// Returns true only when all four keys are present. A single missing key gives false.
    /// </summary>
    public static bool IsUserDataExisting()
    {
        if (!PlayerPrefs.HasKey(userIdKey) || !PlayerPrefs.HasKey(userNameKey) ||
            !PlayerPrefs.HasKey(userEmailAddressKey) || !PlayerPrefs.HasKey(userPasswordKey))
        {
            return false;
        }

        return true;
    }
}
