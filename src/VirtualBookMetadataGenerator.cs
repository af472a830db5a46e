/*
 * Builds an area's metadata as page_area, both one-based, with non-left areas on the next page: a
 * right-side area at index 0 with left page 4 gives 5_1.
 */
using EduUtils.Interface.VirtualRevista.Areas.Internal;

[UnityEngine.CreateAssetMenu(fileName = "VirutalBookMetadadaGenerator", menuName = "ScriptableObjects/VirtualBookMetadataGenerator", order = 1)]
public class VirtualBookMetadataGenerator : AbstractMetadataGenerator
{
    public override string Generate(DrawnArea area, int leftPageNumber, int indexOnPage)
    {
        var pageNumber = area.Side == DrawnArea.PageSide.Left ? leftPageNumber : leftPageNumber + 1;
        var areaNumber = indexOnPage + 1;
        return string.Format("{0}_{1}", pageNumber, areaNumber);
    }

    public override void Reset()
    {
    }
}
