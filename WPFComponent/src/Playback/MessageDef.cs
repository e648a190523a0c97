namespace WPFComponent.Playback
{
    /// <summary>
    /// 速度值定义
    /// </summary>
    public enum PLAYBACK_SPEED
    {
        /**<最小速度，速度=1/16正常速度*/
        PB_SPEED_MIN = -4,
        /// <summary>
        /// 播放速度慢速16，速度=1/16正常速度
        /// </summary>
        PB_SPEED_1_16 = PB_SPEED_MIN,
        /**<调整速度为慢速8，速度=1/8正常速度*/
        PB_SPEED_1_8 = (PB_SPEED_1_16 + 1),
        /**<调整速度为慢速4，速度=1/4正常速度*/
        PB_SPEED_1_4 = (PB_SPEED_1_8 + 1),
        /**<调整速度为慢速2，速度=1/2正常速度*/
        PB_SPEED_1_2 = (PB_SPEED_1_4 + 1),
        /**<调整速度为原始速度*/
        PB_SPEED_1_1 = (PB_SPEED_1_2 + 1),
        /**<调整速度为快速2，速度=2倍正常速度*/
        PB_SPEED_2_1 = (PB_SPEED_1_1 + 1),
        /**<调整速度为快速4，速度=4倍正常速度*/
        PB_SPEED_4_1 = (PB_SPEED_2_1 + 1),
        /**<调整速度为快速8，速度=8倍正常速度*/
        PB_SPEED_8_1 = (PB_SPEED_4_1 + 1),
        /**<调整速度为快速16，速度=16倍正常速度*/
        PB_SPEED_16_1 = (PB_SPEED_8_1 + 1),
        /// <summary>
        /// MIN and MAX alias the slowest and fastest speeds, giving the valid range -4 to 4 with
        /// PB_SPEED_1_1 at 0.
        /// </summary>
        PB_SPEED_MAX = PB_SPEED_16_1,
        /**<无效的速度值*/
        PB_SPEED_INVALID = 100,
    }

    /// <summary>
    /// 执行VP Timeline Bar对象的方法时的返回类型。
    /// </summary>
    public enum PlaybackReturnType
    {
        /// <summary>
        /// 操作成功/正确
        /// </summary>
        OK = 0,

        /// <summary>
        /// 操作失败/错误
        /// </summary>
        ERROR = -1,
    };
}
