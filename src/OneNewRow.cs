using TMPro;
using UnityEngine;

/// <summary>
/// One news item in UI_ModalNews, made from the prefab for each title news entry.
/// </summary>
public class OneNewRow : MonoBehaviour
{
	public TextMeshPro TitleText;
	public TextMeshPro TimeStampText;
	public TextMeshPro BodyText;
}
