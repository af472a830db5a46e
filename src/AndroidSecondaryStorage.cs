using System.IO;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using EduUtils.Common;

public static class AndroidSecondaryStorage
{
    /// <summary>
    /// Every key becomes one file directly under this directory.
    /// </summary>
    private static string GetStoragePath()
    {
       
        return Application.persistentDataPath; // Use the platfom-dependant appropriate writing directory
    }

    /// <summary>
    /// Trims the name and turns spaces into underscores, so " my key " is stored as "my_key". A
    /// name that is empty after trimming fails the pattern and throws. Only IOException is caught:
    /// such a failure is logged and the caller gets no signal, while other exceptions reach the
    /// caller.
    /// </summary>
    public static void SetKey(string name, string value)
    {
        name = name.Trim().Replace(' ', '_'); // Ensure no trail or leading whitespaces and use underscores instead of spaces

        // The pattern rejects path separators and dots, so the file always lands directly in the
        // storage directory.
        if (!IsAlphanumeric(name))
            throw new FormatException(String.Format("The key name '{0}' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.", name));

        string fullPath = Path.Combine(GetStoragePath(), name); // The combination of the '/' or '\' char between the path and the file could be unreliable, so I decided to use Path.Combine().
        string val = StringUtils.Base64Encode(value); // Encode it for basic protection purposes

        try
        {
            // Build the directory tree, if it doesn't exist
            string parentDir = Path.GetDirectoryName(fullPath);

            // The name holds no separators, so this parent is the storage directory itself.
            if (!Directory.Exists(parentDir))
                Directory.CreateDirectory(parentDir);

            File.WriteAllText(fullPath, val); // Write the key value to the name-specified file. We use File.WriteAllText to ensure the file is closed and flushed to disk.
        }
        catch (IOException e)
        {
            // Catch file errors that prevent the filesystem from actually saving the key value
            Debug.LogError("Failed to write file " + fullPath + ": " + e.Message);
        }
    }

    /// <summary>
    /// Returns defaultValue when the file is missing, cannot be read, or holds invalid Base64. The
    /// name is normalized exactly as in SetKey, so both resolve to the same file.
    /// </summary>
    public static string GetKey(string name, string defaultValue)
    {
        name = name.Trim().Replace(' ', '_'); // Ensure no trail or leading whitespaces and use underscores instead of spaces
        if (!IsAlphanumeric(name))
            throw new FormatException(String.Format("The key name '{0}' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.", name));

        string filePath = Path.Combine(GetStoragePath(), name); // The combination of the '/' or '\' char between the path and the file could be unreliable, so I decided to use Path.Combine().

        // check if it exists
        if (File.Exists(filePath))
        {
            // Catch any file errors that prevent us from reading it
            try
            {
                return StringUtils.Base64Decode(File.ReadAllText(filePath)); // Decode it before returning it as it was encoded when saving
            }
            catch (IOException e)
            {
                Debug.LogError("Failed to read file " + filePath + ": " + e.Message);
            }
            catch (FormatException e)
            {
                Debug.LogError("Failed to decode Base64 content from " + filePath + ": " + e.Message);
            }
        }

        // return the default value if the file is missing or unreadable
        return defaultValue;
    }

    /// <summary>
    /// Allows letters, digits, underscore and dash, with at least one character.
    /// </summary>
    public static bool IsAlphanumeric(String input)
    {
        string pattern = "^[a-zA-Z0-9_-]+$"; // Only alphanumeric, underscores, and dashes are allowed
        return Regex.IsMatch(input, pattern);
    }

    /// <summary>
    /// Tells only whether the file is present; GetKey can still fall back to its default when the
    /// content fails to decode.
    /// </summary>
    public static bool Exists(string name)
    {
        string key = name.Trim().Replace(' ', '_'); // Ensure no trail or leading whitespaces and use underscores instead of spaces
        if (!IsAlphanumeric(key))
            throw new FormatException(String.Format("The key name '{0}' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.", name));

        return File.Exists(Path.Combine(GetStoragePath(), key));
    }
}
