using System.Collections;
using UnityEngine;

/// <summary>
/// Logs every material that uses the named shader, every 2 seconds.
/// </summary>
public class ShaderSearch : MonoBehaviour {
    public static IEnumerator SearchForShaderCoroutine() {
        string shaderName = "Shader/Triplanar/Lightmapping";

        // Never ends; it stops only when this object is deactivated or the component destroyed.
        while (true) {
            int count = 0;

            // Find all materials in the scene
            Object[] allMaterials = Resources.FindObjectsOfTypeAll(typeof(Material));

            // Iterate through each material
            foreach (Material mat in allMaterials) {
                // Check if the material uses the specified shader
                if (mat.shader.name == shaderName) {
                    // Print the name and inspect information of the material in the console
                    Debug.Log(mat.name, mat);
                    count++;
                }
            }

            // Passing mat as context selects it when the log entry is clicked.
            Debug.Log("Found " + count + " materials using shader " + shaderName);

            // Wait for a while before the next search
            yield return new WaitForSeconds(2.0f);
        }
    }

    // Start is called before the first frame update
    void Start() {
        StartCoroutine(SearchForShaderCoroutine());
    }
}
