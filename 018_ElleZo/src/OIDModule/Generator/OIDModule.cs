/*
 * Declares internal enumerations with fixed integer values for choosing a published image kind,
 * its DPI, the object code kind and the print dot size, and for reporting the result of starting a
 * build.
 */
namespace OIDModule.Generator
{
    /// <summary>
    /// Each member is numbered explicitly, so reordering members does not change its integer value.
    /// </summary>
    internal enum OIDPublishImageType
    {
        eOID_PIT_Publish_Image = 0,

        eOID_PIT_Vertor_Image = 1,

        eOID_PIT_BG_Vertor_Image = 2,

        eOID_PIT_Publish_BG_Image = 3
    }

    internal enum OIDPublishImageDPIType
    {
        /// <summary>
        /// Only two DPI choices exist, and the 600 value is 0, so it is the default for this type.
        /// </summary>
        eOID_PublishImageDPI_600 = 0,

        eOID_PublishImageDPI_1200=1
    }

    internal enum OIDPublishObjectType
    {
        eOID_OT_ElementCode = 0,
        eOID_OT_PositionCode = 1
    }

    /// <summary>
    /// 进入印刷的点类型
    /// </summary>
    internal enum OIDPrintPointType
    {
        /// <summary>
        /// 进入印刷的是2x2印刷点
        /// </summary>
        eOID_PrintPointType_2x2 = 0,

        /// <summary>
        /// 进入印刷的是3x3印刷点
        /// </summary>
        eOID_PrintPointType_3x3 = 1,

        /// <summary>
        /// 进入印刷的是4x4印刷点
        /// </summary>
        eOID_PrintPointType_4x4 = 2
    }

    /// <summary>
    /// OK is 0, so an uninitialised state reads as success rather than as an error.
    /// </summary>
    internal enum OIDBeginBuildState
    {
        /// <summary>
        /// 没有错误
        /// </summary>
        eBBState_OK=0,

        /// <summary>
        /// 图像文件不存在
        /// </summary>
        eBBState_ImageFileNotExist = 1,

        /// <summary>
        /// 打开图像失败
        /// </summary>
        eBBState_FailToOpenImageFile=2,

        /// <summary>
        /// 未知错误
        /// </summary>
        eBBState_Unknown=3,
    }
}
