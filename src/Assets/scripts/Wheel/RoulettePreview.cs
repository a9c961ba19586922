using Static;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Wheel
{
    /// <summary>
    /// The board beside the wheel that shows the settled result, its multiplier and the draw time.
    /// </summary>
    public class RoulettePreview : MonoBehaviour
    {
        [SerializeField] Text ResultText = null, MultiplyText = null, DrawTimeText = null;

        public void PreviewResult(string result, string multiply, DateTime drawTime)
        {
            gameObject.SetActive(true);
            ResultText.text = result;
            ResultText.color = Static_Function.RouletteColorByResult(result);
            // "N" means no multiplier, so the multiplier text stays empty.
            MultiplyText.text = multiply == "N" ? string.Empty : multiply;
            DrawTimeText.text = drawTime.ToString("hh:mm tt");
        }

        public void HidePreview()
        {
            gameObject.SetActive(false);
        }
    }
}
