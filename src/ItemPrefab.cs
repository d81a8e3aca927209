/*
 * Holds references to one purchase item's text meshes and buy button.
 */
using UnityEngine;

public class ItemPrefab : MonoBehaviour 
{
	public TextMesh BuyTextMesh;
	public TextMesh TitleTextMesh;
	public TextMesh DescriptionTextMesh;
	public GameObject BuyBtn;	
}
