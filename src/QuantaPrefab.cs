/*
 * Holds text meshes for rank, name and score, plus a profile-image renderer.
 */
using UnityEngine;

public class QuantaPrefab : MonoBehaviour
{

	public TextMesh Rank;
	public TextMesh _Name;
	public TextMesh Score;

	public Renderer profileRenderer;
}
