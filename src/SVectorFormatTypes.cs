namespace MRPG
{
    /// <summary>
    /// The overall format type of an SVector.
    /// </summary>
    public enum SVectorFormatTypes 
    { 
        /// <summary>
        /// SVector used to express the format of the SVector as &lt;x, y&gt; or &lt;x, y, z&gt; inside an XmlAttribute type name.
        /// </summary>
        Box,

        /// <summary>
        /// SVector used to express the format of the SVector as x, y, z inside either an XmlAttribute or XmlNode type name.
        /// </summary>
        Comma
    }
}
