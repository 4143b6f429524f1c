using EduUtils.Interface.VirtualRevista.Areas.Internal;
using UnityEngine;

/// <summary>
/// Page_ID
/// Virtual book pages are distributed in 2 sides (General.Left, General.Right)
/// Each side has a different virtual page
///
/// Left  Right
/// 0     1
/// 2     3
/// 4     5
///
/// Each page can have multiple drawn areas
/// Each area will have to be indexed individually
/// </summary>
[CreateAssetMenu(fileName = "VirutalBookMetadadaGenerator", menuName = "ScriptableObjects/VirtualBookMetadataGenerator", order = 1)]
public class VirtualBookMetadataGenerator : AbstractMetadataGenerator
{
    public override string Generate(DrawnArea area, int leftPageNumber, int indexOnPage)
    {
        // Right-side areas use the next page number, and the area index is 1-based; e.g. left page
        // 2, right side, third area gives "3_3".
        return string.Format("{0}_{1}",
            area.Side == DrawnArea.BookSide.Left ? leftPageNumber : leftPageNumber + 1,
            indexOnPage + 1
        );
    }

    public override void Reset()
    {
    }
}
