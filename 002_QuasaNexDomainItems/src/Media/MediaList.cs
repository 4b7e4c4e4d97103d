/*
 * Defines MediaList, a plain list of MediaRow items.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Media
{
    public class MediaList : List<MediaRow>
    {
    }
}
