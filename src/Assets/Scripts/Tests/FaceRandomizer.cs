/*
 * Test helper that wires the button in Start so that each click generates a new random face and
 * shows it in the portrait view.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Database;
using Assets.Scripts.ViewComponents;
using Assets.Scripts.ContentGeneration;

public class FaceRandomizer : MonoBehaviour
{
    [SerializeField] private PlayerPortraitView portrait;
    [SerializeField] private Button button;

    private void Start()
    {
        button.onClick.AddListener(Randomize);
    }

    private void Randomize()
    {
        var generator = new FaceGenerator();
        var faceData = generator.Generate();
        portrait.Setup(faceData);
    }
}
