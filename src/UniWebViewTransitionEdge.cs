/**
 * Direction for the transition for a show <-> hide.
 */
public enum UniWebViewTransitionEdge
{
    /**
     * No transition at all for show / hide.
     */
    None,
    /**
     * The top edge of the web view. The web view will transit in/out in a scroll-top-appear style, i.e. appear from the top.
     */
    Top,
    /**
     * The left edge of the web view. The web view will transit in/out in a scroll-left-appear style, i.e. appear from the left.
     */
    Left,
    /**
     * The bottom edge of the web view. The web view will transit in/out in a scroll-bottom-appear style, i.e. appear from the bottom.
     */
    Bottom,
    /**
     * The right edge of the web view. The web view will transit in/out in a scroll-right-appear style, i.e. appear from the right.
     */
    Right,
}
