/*
 * Defines the playback message IDs as an enum that is visible only inside its assembly. Device and
 * stream state messages carry fixed values from 0x8001 to 0x8011, and PB_BUZ_STATE_END follows
 * them at 0x8012. Operation messages restart at 0x83E8 and count up implicitly, so PB_MTB_OP_SPEED
 * is 0x83E9 and PB_MTB_OP_FORWARD_FRAME is 0x83EA. PB_MSG_ID_BEGIN and PB_MSG_ID_END bracket the
 * whole set, which lets a receiver check whether an incoming number falls inside it.
 */
namespace WPFComponent.Playback
{
    /// <summary>
    /// All members lie at or above 0x8000. The state block is numbered explicitly, so its values do
    /// not depend on member order, while every operation message depends on its position after
    /// PB_BUZ_OP_MSG_BEGIN.
    /// </summary>
    enum PB_BUZ_MSG_ID
    {
        /// <summary>
        /// Lower bound of the whole range; the first state message sits one above it at 0x8001.
        /// </summary>
        PB_MSG_ID_BEGIN = 0x8000,
        /**<‘设备占用”消息*/
        PB_BUZ_STATE_MSG_WND_OCCUPIED = 0x8001,
        /**<‘设备释放”消息*/
        PB_BUZ_STATE_MSG_WND_FREED = 0x8002,
        /**<‘所有通道停止”消息*/
        PB_BUZ_STATE_MSG_ALL_STOPPED = 0x8003,
        /**<‘通道关闭”消息*/
        PB_BUZ_STATE_MSG_ALL_CLOSED = 0x8004,
        /**<‘播放结束”消息*/
        PB_BUZ_STATE_MSG_PLAY_ALL_END = 0x8005,
        /**<‘数据流异常”消息*/
        PB_BUZ_STATE_MSG_STREAM_FAILED = 0x8006,
        /**<‘应答失败”消息*/
        PB_BUZ_STATE_MSG_SWITCH_FAILED = 0x8007,
        /**<"播放失败”消息*/
        PB_BUZ_STATE_MSG_PLAY_FAILED = 0x8008,
        /**<"致命seek失败”消息*/
        PB_BUZ_STATE_MSG_SEEK_FATAL_FAIL = 0x8009,
        /**<"数据流为空”消息*/
        PB_BUZ_STATE_MSG_STREAM_DRY = 0x800A,
        /**<"抓拍数据完成”消息*/
        PB_BUZ_STATE_MSG_SNAP_DONE = 0x800B,
        /**<"抓拍设备空间不足”消息*/
        PB_BUZ_STATE_MSG_SNAP_NO_DISK = 0x800C,
        /**<"抓拍视频文件完成”消息*/
        PB_BUZ_STATE_MSG_CLIP_DONE = 0x800D,
        /**<"关键帧无效”消息*/
        PB_BUZ_STATE_MSG_KF_IMG_FAIL = 0x800E,
        /**<"收到数据头”消息*/
        PB_BUZ_STATE_MSG_RECV_HEAD = 0x800F,
        /**<"打开声音失败”消息*/
        PB_BUZ_STATE_MSG_OPEN_SOUND_FAILED = 0x8010,
        /**<"重新连接流流”消息*/
        PB_BUZ_STATE_MSG_RECONNECT_STREAM = 0x8011,
        /// <summary>
        /// Implicitly 0x8012, one past PB_BUZ_STATE_MSG_RECONNECT_STREAM, so it works as the
        /// exclusive upper bound of the state block. A new state message given 0x8012 would share
        /// its value. Values 0x8013 to 0x83E7 are left unused before the operation block.
        /// </summary>
        PB_BUZ_STATE_END,
        /****以上消息不能修改和删除，不允许中间插入新的消息****/
        /**************************重要分割线***********************/
        /**辅助的操作消息，可以修改和删除，允许中间插入新的消息**/
        PB_BUZ_OP_MSG_BEGIN = 0x83E8,
        /**<‘调整速度”消息*/
        PB_MTB_OP_SPEED,
        /**<‘调整帧进”消息*/
        PB_MTB_OP_FORWARD_FRAME,        
        /**<‘停止”消息*/
        PB_MTB_OP_STOP,
        /**<‘阻塞”消息*/
        PB_MTB_OP_PENDING,
        /**<‘暂停”消息*/
        PB_MTB_OP_PAUSE,
        /**<‘布局”消息*/
        PB_MTB_OP_LAYOUT,
        /**<‘调整抓拍控件”消息*/
        PB_MTB_CHANGE_SNAP_BTN,	
        /**<‘全屏”消息*/
        PB_MTB_OP_FULLSCREEN,
        /**<‘上一个通道”消息*/
        PB_MTB_OP_PREVIOUS,
        /**<‘下一个通道”消息*/
        PB_MTB_OP_NEXT,
        /**<‘退出区域选择”消息*/
        PB_TB_OP_EXIT_RECTSEL,
        /**<‘定位”消息*/
        PB_TB_OP_SEEK,
        /***<‘下载”消息*/
        PB_TB_OP_DOWNLOAD,
        /**<‘智能检索”消息*/
        PB_TB_OP_INTELLIGENT_RETRIEVAL,
        /**<‘智能显示”消息*/
        PB_TB_OP_SMART,
        /**<‘添加标签”消息*/
        PB_TB_OP_ADD_LABEL,
        /**<‘删除标签”消息*/
        PB_TB_OP_DEL_LABEL,
        /**<‘修改标签”消息*/
        PB_TB_OP_MODIFY_LABEL,
        /**<‘锁定”消息*/
        PB_TB_OP_LOCK,
        /**<‘解锁”消息*/
        PB_TB_OP_UNLOCK,
        /**<‘选择通道”消息*/
        PB_TB_OP_SELECT_CHANNEL,
        /**<‘同步”消息*/
        PB_TB_OP_ENTER_SYNC,
        /**<‘异步”消息*/
        PB_TB_OP_ENTER_ASYNC,
        /**<‘自动轮询”消息*/
        PB_TB_OP_AUTOPLAY,
        /**<‘检索”消息*/
        PB_TL_OP_SEARCH,
        /**<‘上电视墙”消息*/
        PB_SINGLE_WND_TO_TVWALL,
        /**<‘数字放大”消息*/
        PB_SINGLE_WND_DIGITALZOOM,
        /**<‘开启关闭录像”消息*/
        PB_SINGLE_WND_RECORD,
        /**<‘开启关闭声音”消息*/
        PB_SINGLE_WND_SOUND,
        /**<‘停止解码”消息*/
        PB_SINGLE_WND_STOP_DECODE,
        /**<‘故障希望信息”消息*/
        PB_SINGLE_WND_FAIL_REPORT,
        /**<‘窗口大小”消息*/
        PB_MULTI_WND_SIZE,
        /**<‘选中窗口”消息*/
        PB_MULTI_WND_WINDOW_SELECTED,
        /**<‘交换窗口”消息*/
        PB_MULTI_WND_EXCHANGE,
        /**<‘鼠标双击实况树”消息*/
        PB_TREE_DBCLIK_ITEM,
        /**<‘拖拽实况树”消息*/
        PB_TREE_DRAG_ITEM,
        /**<‘启动区间回放”消息*/
        PB_START_SECTION_PLAY,
        /**<‘刷新区间回放封面”消息*/
        PB_SECTPB_REFRESHCOVER,
        /**<‘小时间段区间回放”消息*/
        PB_SECTPB_SMALL_TIME_SECTION,
        /**<‘区间回放设置文字封面”消息*/
        PB_SECTPB_SETCOVER_STR,
        /**<‘区间回放设开始/结束封面”消息*/
        PB_SECTPB_SETCVOER_ENABLE,
        /**<‘区间回放DC层设置封面”消息*/
        PB_SECTPB_SETCVOER_DRAW,
        /**<‘区间回放DC层设置文件生成封面”消息*/
        PB_SECTPB_SETCVOER_DRAW_FILE,
        /**<‘不支持关键帧消息”消息*/
        PB_SECTPB_NOT_SUPPORT_KEYFRAME,
        /**<‘日志抓拍信息”消息*/
        PB_OP_SNAPSHOT_LOG,
        /**<‘回放状态改变”消息*/
        PB_OP_STATUS_CHG,
        /**<‘回放存储类型改变”消息*/
        PB_OP_RCTYPE_CHG,
        /**<开始回放消息*/
        PB_UI_START_PLAY,
        /**<‘完成标签查找”消息*/
        PB_UI_SEARCH_LABEL_DONE,
        /**<‘更改工具栏”消息*/
        PB_UI_UPDATE_TOOLBAR,
        /**<‘更改窗口”消息*/
        PB_UI_UPDATE_WINDOWS,
        /**<‘自动查找标签”消息*/
        PB_UI_AUTO_SEARCH_LABEL,
        /**<‘选择通道后更新操作按钮”消息*/
        PB_UI_UPDATE_CHANNEL_OPBTN,
        /**<‘OCX获取Token消息”消息*/
        PB_OCX_GET_TOKEN,
        /**<‘OCX播放开始”消息*/
        PB_OCX_PLAY_START,
        /**<‘OCX播放停止”消息*/
        PB_OCX_PLAY_STOP,
        /**<‘OCX播放暂停”消息*/
        PB_OCX_PLAY_PAUSE,
        /**<‘OCX播放恢复”消息*/
        PB_OCX_PLAY_RESUME,
        /**<‘OCX播放速度”消息*/
        PB_OCX_PLAY_SPEED,
        /**<‘OCX播放后退”消息*/
        PB_OCX_PLAY_BACKWARD,
        /**<‘OCX播放前进”消息*/
        PB_OCX_PLAY_FORWARD,
        /**<‘OCX播放定位”消息*/
        PB_OCX_PLAY_SEEK,
        /**<‘OCX打开声音”消息*/
        PB_OCX_OPEN_SOUND,
        /**<‘OCX关闭声音”消息*/
        PB_OCX_CLOSE_SOUND,
        /**<‘OCX改变音量”消息*/
        PB_OCX_CHG_VOLUME,
        /**<‘正常回放状态栏--退出区间按钮点击”消息*/
        PB_MTBV2_OP_EXIT_SECTION,
        /**<‘正常回放状态栏--后退按钮点击”消息*/
        PB_MTBV2_OP_BACKWARD,
        /**<‘正常回放状态栏--前进按钮点击”消息*/
        PB_MTBV2_OP_FORWARD,
        /**<‘正常回放状态栏--暂停按钮点击”消息*/
        PB_MTBV2_OP_PAUSE,
        /**<‘正常回放状态栏--停止按钮点击”消息*/
        PB_MTBV2_OP_STOP,
        /**<‘正常回放状态栏--上一帧按钮点击”消息*/
        PB_MTBV2_OP_PRE_FRAME,
        /**<‘正常回放状态栏--下一帧按钮点击”消息*/
        PB_MTBV2_OP_NEXT_FRAME,
        /**<‘正常回放状态栏--修改速度”消息*/
        PB_MTBV2_OP_SPD_CHG,
        /**<‘正常回放状态栏--抓拍按钮点击”消息*/
        PB_MTBV2_OP_SNAP,
        /**<‘正常回放状态栏--窗口设置按钮中修改窗口布局”消息*/
        PB_MTBV2_OP_LAYOUT,
        /**<‘正常回放状态栏--窗口设置按钮中修改音频自适应设置”消息*/
        PB_MTBV2_OP_ADPATIVE,
        /**<‘正常回放状态栏--窗口设置按钮中修改全屏设置”消息*/
        PB_MTBV2_OP_FULLSCREEN,
        /**<‘正常回放状态栏--设置按钮点击”消息*/
        PB_MTBV2_OP_CONFIG,
        /**<‘点击右键菜单--进入鱼眼”消息*/
        PB_OP_ENTER_FISHEYE,
        /**<‘点击右键菜单--退出鱼眼”消息*/
        PB_OP_EXIT_FISHETE,
        /**<‘区间回放--控制按钮”消息*/
        PB_SECTIONPLAY_CONTROL,
        /**<‘窗口自定义的消息ID””消息*/
        PB_CUSTOM_MESSAGE,
        /// <summary>
        /// Despite the STATE prefix, the five DY members are numbered implicitly after
        /// PB_CUSTOM_MESSAGE. They therefore sit in the operation block, and their values move
        /// whenever an operation message is inserted or removed above them.
        /// </summary>
        PB_BUZ_STATE_DY_ONE,
        PB_BUZ_STATE_DY_TWO,
        PB_BUZ_STATE_DY_THREE,
        PB_BUZ_STATE_DY_FOUR,
        /// <summary>
        /// Last of the five consecutive DY values; the insert-label state message that follows is
        /// likewise numbered implicitly inside the operation block.
        /// </summary>
        PB_BUZ_STATE_DY_FIVE,
        /*设备状态: 当前回放通道进入可添加标签状态*/
        PB_BUZ_STATE_MSG_WND_INSERTLABLE,
        /// <summary>
        /// One past the last member, PB_BUZ_STATE_MSG_WND_INSERTLABLE, so it is the exclusive upper
        /// bound of all message IDs; its value grows with each member added to the operation block.
        /// </summary>
        PB_MSG_ID_END,
    }
}
