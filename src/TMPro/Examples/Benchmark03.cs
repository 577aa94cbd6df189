using UnityEngine;


namespace TMPro.Examples
{
    /// <summary>
    /// Start spawns NumberOfNPC "@" labels. SpawnType 0 uses TextMeshPro, and any other value uses
    /// the legacy TextMesh.
    /// </summary>
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType; // 0 = TextMeshPro : 1 = TextMesh
        public int NumberOfNPC = 12;
        public Font TheFont;


        void Awake()
        {
        }


        // Use this for initialization
        void Start()
        {
            // A NumberOfNPC of zero or less spawns nothing.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    // Every label sits at the origin, so all copies overlap on screen.
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro textMeshObject = go.AddComponent<TextMeshPro>();

                    // Set Text Alignment
                    textMeshObject.alignment = TextAlignmentOptions.Center;

                    // Set Font Size
                    textMeshObject.fontSize = 96;

                    // Set the text string.
                    textMeshObject.text = "@";

                    // Set Color
                    textMeshObject.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    // This branch needs TheFont assigned. Its material goes onto the renderer, and
                    // the font goes onto the TextMesh.
                    TextMesh textMeshObject = go.AddComponent<TextMesh>();

                    // Set Font & Font Material to used
                    textMeshObject.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMeshObject.font = TheFont;

                    // Set Text Alignment
                    textMeshObject.anchor = TextAnchor.MiddleCenter;

                    // Set Font Size
                    textMeshObject.fontSize = 96;

                    // Set Color
                    textMeshObject.color = new Color32(255, 255, 0, 255);

                    // Set the text string.
                    textMeshObject.text = "@";
                }
            }
        }
    }
}
