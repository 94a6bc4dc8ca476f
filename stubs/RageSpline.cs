// Stand-in for the RageSpline plug-in (vector shapes): it keeps the colours, fill, emboss and texturing that
// the scripts set and read. There is no mesh to rebuild here.
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	public enum Fill { None, Solid, Gradient, Landscape }
	public enum UVMapping { None, Fill, Outline }

	public Color fillColor1 = Color.white;
	public Color fillColor2 = Color.white;
	public Color outlineColor1 = new Color(0, 0, 0, 1);
	public Fill fill = Fill.Solid;
	public float embossSize;
	public UVMapping texturing1;
	public float textureAngle;
	public float textureScaleInv = 1;

	public Color GetFillColor1() => fillColor1;
	public void SetFillColor1(Color c) => fillColor1 = c;
	public Color GetFillColor2() => fillColor2;
	public void SetFillColor2(Color c) => fillColor2 = c;
	public Color GetOutlineColor1() => outlineColor1;
	public void SetOutlineColor1(Color c) => outlineColor1 = c;
	public Fill GetFill() => fill;
	public void SetFill(Fill f) => fill = f;
	public float GetEmbossSize() => embossSize;
	public void SetEmbossSize(float size) => embossSize = size;
	public UVMapping GetTexturing1() => texturing1;
	public void SetTexturing1(UVMapping m) => texturing1 = m;
	public float GetTextureAngleDeg() => textureAngle;
	public void SetTextureAngleDeg(float angle) => textureAngle = angle;
	public float GetTextureScaleInv() => textureScaleInv;
	public void RefreshMesh() { }
	public void RefreshMesh(bool refreshFillTriangulation, bool refreshEdgeTriangulation, bool refreshPhysics) { }
}
