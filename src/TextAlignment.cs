namespace MRPG
{
    /// <summary>
    /// An enumeration to arrange text based on a point of reference.
    /// </summary>
    public enum TextAlignment
    {
        /// <summary>
        /// The point of reference is placed to the left of the text.
        /// </summary>
        LeftTop,

        /// <summary>
        /// The point of reference is placed in the center of the text on the x-axis.
        /// </summary>
        CenterTop,

        /// <summary>
        /// The point of reference is placed to the right of the text.
        /// </summary>
        RightTop,

        /// <summary>
        /// The point of reference is placed on the left of the text and in the center on the y-axis.
        /// </summary>
        LeftMiddle,

        /// <summary>
        /// The point of reference is placed in the center of the text on the x-axis and in the center on the y-axis.
        /// </summary>
        CenterMiddle,

        /// <summary>
        /// The point of reference is placed on the right of the text and in the center on the y-axis.
        /// </summary>
        RightMiddle,

        /// <summary>
        /// The point of reference is placed on the left of the text and on the bottom of the text on the y-axis.
        /// </summary>
        LeftBottom,

        /// <summary>
        /// The point of reference is placed in the center of the text on the x-axis and in the bottom of the text on the y-axis.
        /// </summary>
        CenterBottom,

        /// <summary>
        /// The point of reference is placed to the right of the text and on the bottom of the text on the y-axis.
        /// </summary>
        RightBottom
    }
}
