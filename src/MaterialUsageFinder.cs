/*
 * Debug helper that runs 20 passes, 3 seconds apart. Each pass logs every object whose renderer's
 * shared material is targetMaterial, together with its parent chain, and then runs two stack-trace
 * scans. Each scan throws and catches an exception inside its own method, so the captured frames
 * describe that method. The first frame with a .cs path is read from disk, and lines mentioning
 * the material name are logged. The iterated script only supplies the type name in the log.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MaterialUsageFinder : MonoBehaviour
{
    public Material targetMaterial;

    /// <summary>
    /// Twenty passes with 3-second waits between them run for about a minute.
    /// </summary>
    IEnumerator Start()
    {
        for(int i=0; i<20; ++i)
        {
            FindObjectsUsingMaterial();
            FindScriptsChangingScale();
            FindMaterialTilingChanges();
            yield return new WaitForSeconds(3);
        }
    }

    void FindObjectsUsingMaterial()
    {
        GameObject[] allObjects = FindObjectsOfType<GameObject>();

        foreach (GameObject obj in allObjects)
        {
            Renderer renderer = obj.GetComponent<Renderer>();

            // Only the renderer's first shared material is compared, by reference.
            if (renderer != null && renderer.sharedMaterial == targetMaterial)
            {
                Debug.Log(obj.name + " is using the target material.");

                // Traverse the parent hierarchy
                Transform parent = obj.transform.parent;
                while (parent != null)
                {
                    Debug.Log("Parent: " + parent.gameObject.name);
                    parent = parent.parent;
                }
            }
        }
    }

    void FindScriptsChangingScale()
    {
        MonoBehaviour[] allScripts = FindObjectsOfType<MonoBehaviour>();

        foreach (MonoBehaviour script in allScripts)
        {
            try
            {
                // The exception is thrown so it can be caught immediately, giving a StackTrace to
                // inspect. With true, file names and line numbers are requested; where they are
                // unavailable, GetScriptFilePath returns null and nothing is logged.
                throw new System.Exception();
            }
            catch(System.Exception e)
            {
                StackTrace stackTrace = new StackTrace(e, true);

                // Get the stack frames
                StackFrame[] stackFrames = stackTrace.GetFrames();

                // Find the script that changed the scale
                string scriptPath = GetScriptFilePath(stackFrames);

                if (!string.IsNullOrEmpty(scriptPath))
                {
                    // The whole file is read again for every script on every pass.
                    string[] lines = System.IO.File.ReadAllLines(scriptPath);

                    // Iterate through each stack frame to find the relevant line
                    foreach (StackFrame frame in stackFrames)
                    {
                        int lineNumber = frame.GetFileLineNumber();

                        // Frame line numbers are 1-based, so they are bounds-checked before
                        // indexing lines[lineNumber - 1].
                        if (lineNumber > 0 && lineNumber <= lines.Length)
                        {
                            string line = lines[lineNumber - 1];

                            // Both the material name and ".scale" must appear on the same line.
                            if (line.Contains(targetMaterial.name) && line.Contains(".scale"))
                            {
                                string scriptName = script.GetType().Name;
                                Debug.Log($"{scriptName} is changing the scale of the target material in line {lineNumber} of {scriptPath}");
                            }
                        }
                    }
                }
            }
        }
    }

    string GetScriptFilePath(StackFrame[] stackFrames)
    {
        foreach (StackFrame frame in stackFrames)
        {
            string fileName = frame.GetFileName();
            // Returns the first frame whose file ends in .cs, or null when no such frame exists.
            if (!string.IsNullOrEmpty(fileName) && Regex.IsMatch(fileName, @"\.cs$"))
            {
                return fileName;
            }
        }
        return null;
    }

    void FindMaterialTilingChanges()
    {
        MonoBehaviour[] allScripts = FindObjectsOfType<MonoBehaviour>();

        foreach (MonoBehaviour script in allScripts)
        {
            try
            {
                // Same pattern as the scale scan, but it uses the private exception type.
                throw new MaterialUsageException();
            }
            catch (MaterialUsageException e)
            {
                StackTrace st = new StackTrace(e, true);

                // Get the stack frames
                StackFrame[] stackFrames = st.GetFrames();

                // Find the script that changed the material tiling
                string scriptPath = GetScriptFilePath(stackFrames);

                if (!string.IsNullOrEmpty(scriptPath))
                {
                    string[] lines = System.IO.File.ReadAllLines(scriptPath);

                    // Iterate through each stack frame to find the relevant line
                    foreach (StackFrame frame in stackFrames)
                    {
                        int lineNumber = frame.GetFileLineNumber();

                        if (lineNumber > 0 && lineNumber <= lines.Length)
                        {
                            string line = lines[lineNumber - 1];

                            // Check if the line contains the target material name
                            if (line.Contains(targetMaterial.name))
                            {
                                // Unlike the scale scan, any line containing the material name is
                                // reported.
                                string scriptName = script.GetType().Name;
                                Debug.Log($"{scriptName} is changing the tiling of the target material in line {lineNumber} of {scriptPath}");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Exception type used only so the tiling scan catches its own throw.
    /// </summary>
    private class MaterialUsageException : System.Exception
    {
        public MaterialUsageException()
            : base() { }

        public MaterialUsageException(string message)
            : base(message) { }
    }
}
