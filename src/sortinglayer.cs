/*
 * Applies a serialized sorting layer name and order to every Renderer on this object, both in the
 * editor and at runtime. Awake and OnValidate reassign the stored fields through the property
 * setters so the renderers are updated.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))] // 必要コンポーネントを強制する
[ExecuteInEditMode] // 編集中もスクリプトを実行をする
public class SortingLayer : MonoBehaviour {
	[SerializeField]
	private int orderInLayer;
	private Renderer _renderer;

	[SortingLayerAttribute]
	[SerializeField]
	private string layerName = "Default";

	/// <summary>
	///  編集中やゲーム実行中に有効
	/// </summary>
	private void Awake() {
		this.LayerName = layerName;
		this.OrderInLayer = orderInLayer;
	}

	// 編集中のみに呼ばれる
	private void OnValidate() {
		this.LayerName = layerName;
		this.OrderInLayer = orderInLayer;
	}

	public string LayerName {
		get { return this.layerName; }
		set {
			this.layerName = value;

			// Only renderers on this object are changed, not those on children.
			foreach (var renderer in GetComponents<Renderer>()) {
				renderer.sortingLayerName = this.layerName;
			}
		}
	}

	public int OrderInLayer {
		get { return this.orderInLayer; }
		set {
			this.orderInLayer = value;

			foreach (var renderer in GetComponents<Renderer>()) {
				renderer.sortingOrder = this.orderInLayer;
			}
		}
	}
}

/// <summary>
/// Marker attribute placed on layerName; it declares no members.
/// </summary>
internal class SortingLayerAttribute : PropertyAttribute {
}
