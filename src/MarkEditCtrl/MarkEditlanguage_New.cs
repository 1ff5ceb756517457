/*
 * Keeps the user-interface texts in public static string fields and loads or saves them through a
 * per-language INI file in a Lang folder under the working directory. Init chooses that file by
 * language type and changes only the static Path, so the texts change only when ReadFile runs
 * afterwards; the needed order is Init, then ReadFile. ReadFile and WriteFile both call CreatPath
 * first, so the folder and at least an empty file exist, and then each builds a fresh MemIniFile
 * that it loads or saves with the gb2312 code page. The New_ fields start with Chinese text, while
 * the fields of the later region stay null until ReadFile assigns them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace MarkEditCtrl
{
    /// <summary>
    /// Every member apart from the constructor is static, so all callers share one set of texts and
    /// one current file path. Creating an instance does nothing except make sure inifile exists;
    /// the texts are filled only by ReadFile.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Created at most once, by the constructor or by CreatPath, from whatever Path holds at
        /// that moment. ReadFile and WriteFile do not go through this object; each of them builds
        /// its own MemIniFile on every call.
        /// </summary>
        private static IniFile inifile;

        //语言类型默认为中文
        private static LanguageType _langType = LanguageType.Chinese;

        //定义语言文件路径
        private static string PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
        /// <summary>
        /// Full path of the INI file that ReadFile loads and WriteFile saves. GetFullPath resolves
        /// the relative part against the working directory when the type is first initialised, so
        /// with a working directory of D:\Mark this starts as D:\Mark\Lang\chiMark.ini, matching
        /// the Chinese default of _langType. Init recomputes it later against whatever the working
        /// directory is then.
        /// </summary>
        private static string Path = System.IO.Path.GetFullPath(".\\Lang\\chiMark.ini");

        ///<summary>
        ///Mark绘图控件的程序界面字体信息
        ///</summary>
        public Language()
        {
            // Because of the null test, the first instance created, or the first CreatPath call,
            // decides which file inifile refers to. Later instances, and a later Init that moves
            // Path to another language, leave inifile bound to that first path.
            if (inifile == null)
                inifile = new IniFile(Language.Path);
        }

        /// <summary>
        /// Only records the language and repoints Path and PathDirectory. It neither reloads any
        /// text nor touches inifile, so a caller must follow it with ReadFile to show the new
        /// language. If WriteFile comes first instead, the texts now in memory are stored under the
        /// new language's file name.
        /// </summary>
        public static void Init(LanguageType type)
        {
            // The type is stored even when it matches none of the cases below. In that case Path
            // and PathDirectory keep their previous values, so ReadFile keeps using whichever file
            // was selected before.
            _langType = type;

            // Each case follows one pattern: the same Lang folder and a file named after the
            // language. For example, with the working directory D:\Mark, LanguageType.English
            // gives D:\Mark\Lang\engMark.ini.
            switch (_langType)
            {
                // Chinese selects chiMark.ini, the same file the static initializers choose.
                // Init(LanguageType.Chinese) at start-up therefore changes nothing unless the
                // working directory has moved since the type was first used.
                case LanguageType.Chinese:
                    // PathDirectory gets the same Lang folder in each of the six cases. Only the
                    // file name part of Path differs between languages, so all language files sit
                    // side by side in one folder.
                    PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
                    Path = System.IO.Path.GetFullPath(".\\Lang\\chiMark.ini");
                    break;
                // English reads engMark.ini. ReadFile decodes this file with gb2312 just like the
                // Chinese one, so the English file must also be stored in that code page.
                case LanguageType.English:
                    PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
                    Path = System.IO.Path.GetFullPath(".\\Lang\\engMark.ini");
                    break;
                // The three numbered slots map to Lang3Mark.ini, Lang4Mark.ini and Lang5Mark.ini
                // in the same folder. A language placed in one of them needs a file that uses the
                // same section and key names ReadFile looks up.
                case LanguageType.Lang3:
                    PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
                    Path = System.IO.Path.GetFullPath(".\\Lang\\Lang3Mark.ini");
                    break;
                case LanguageType.Lang4:
                    PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
                    Path = System.IO.Path.GetFullPath(".\\Lang\\Lang4Mark.ini");
                    break;
                case LanguageType.Lang5:
                    PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
                    Path = System.IO.Path.GetFullPath(".\\Lang\\Lang5Mark.ini");
                    break;
                // Other maps to otherMark.ini in the same Lang folder. Selecting it the first time
                // leads CreatPath to create that file empty.
                case LanguageType.Other:
                    PathDirectory = System.IO.Path.GetFullPath(".\\Lang");
                    Path = System.IO.Path.GetFullPath(".\\Lang\\otherMark.ini");
                    break;
            }
        }

        /// <summary>
        /// Called at the start of both ReadFile and WriteFile so that each has a folder and a file
        /// to work with. A missing Lang folder is created, a missing INI file is created empty, and
        /// inifile is built if nothing has built it yet.
        /// </summary>
        private static void CreatPath()
        {
            // Directory.CreateDirectory also creates any missing parent folders of PathDirectory.
            // This matters if the working directory itself was only just created.
            if (!Directory.Exists(PathDirectory))
                Directory.CreateDirectory(PathDirectory);
            // On the first use of a language the file does not exist yet. Creating it empty gives
            // LoadFromFile in ReadFile a file to open, so it does not start from a missing path.
            if (!File.Exists(Path))
            {
                // File.Create returns a stream that is already open. It is closed at once so the
                // handle is released, letting LoadFromFile or SaveToFile open the same file
                // straight afterwards without a sharing conflict inside this process.
                FileStream fileStream = File.Create(Path);
                fileStream.Close();
            }         
       
            // This is the same lazy creation the constructor does. It is reached when ReadFile or
            // WriteFile runs before any instance of the class has been created.
            if (inifile == null)
            {
                inifile = new IniFile(Path);
            }
        }

        #region 字段定义
        //新增字符串
        public static string New_MainForm_gp_PieceRotate = "裁片旋转（选中裁片，然后旋转）";
        /// <summary>
        /// These are the texts of a progress window, judging by their default Chinese: the caption
        /// saying data is loading, a label for the operation being done, a label for progress
        /// information, and a button that stops the operation.
        /// </summary>
        public static string New_ShowMsg_DealData_Caption = "加载中";
        public static string New_ShowMsg_DealData_lb_Name = "操作内容";
        public static string New_ShowMsg_DealData_lb_JinDu = "进度信息";
        public static string New_ShowMsg_DealData_btn_OK = "终止操作";
        /// <summary>
        /// Unlike the fields in the later region, these New_ fields start with Chinese text. Code
        /// that reads them before ReadFile runs therefore gets Chinese text rather than null.
        /// </summary>
        public static string New_FileName = "文件名";

        /// <summary>
        /// Names of the five selection levels used by the object buttons: piece, segment, point,
        /// notch and punch hole. New_btn_Whole, a little further down, adds the whole-layout level.
        /// </summary>
        public static string New_btn_Piece = "裁片";
        public static string New_btn_Part = "段";
        public static string New_btn_Point = "点";
        public static string New_btn_I = "剪口";
        public static string New_btn_Punch = "冲孔";

        public static string New_btn_Whole = "整体";

        /// <summary>
        /// Labels of three display toggles: the bounding box, the empty travel path and the
        /// direction arrows.
        /// </summary>
        public static string New_btn_BoundingBoxShow = "外包";
        public static string New_btn_EmptyRunShow = "空行程";
        public static string New_btn_ArrowsShow = "方向";

        /// <summary>
        /// Labels for changing every cutting start point at once and for automatic nesting.
        /// </summary>
        public static string New_btn_AllStartPos = "更改所有下刀点";
        public static string New_btn_Auto = "自动排料";

        /// <summary>
        /// Two variants of duplicate-line removal, one keeping pieces separate and one with pieces
        /// merged, plus automatic detection of inner lines. The default text ReadFile passes for
        /// the two removal labels is shorter than these initial values because it drops the word
        /// for piece.
        /// </summary>
        public static string New_btn_QuChong = "去重复线(裁片独立)";
        public static string New_btn_QuChong_HeBing = "去重复线(裁片合并)";
        public static string New_btn_NeiBuXian = "自动识别内部线";

        /// <summary>
        /// Label for merging all segments automatically. The matching status text while it runs is
        /// New_CurOpr_HeBingPart.
        /// </summary>
        public static string New_btn_Part_HeBing_AllAuto = "合并所有段";

        /// <summary>
        /// Labels for deleting a garment piece and for deleting all punch holes.
        /// New_btn_Punch_DelAll, further down, has the same default text as New_btn_DeletePole but
        /// is a separate key and field.
        /// </summary>
        public static string New_btn_DeleteLocus = "删除衣片";
        public static string New_btn_DeletePole = "删除所有冲孔";

        /// <summary>
        /// Copy buttons whose text holds an arrow for the copy direction, right or up. The gap
        /// between copies is labelled by New_lb_CopyDis, whose text states millimetres.
        /// </summary>
        public static string New_btn_Copy_Right = "复制→右";
        public static string New_btn_Copy_Up = "复制→上";

        /// <summary>
        /// One-click cutting optimisation, invert selection and select all, followed by the
        /// clockwise and counter-clockwise rotation buttons.
        /// </summary>
        public static string New_btn_AutoYouHua = "一键优化切割";
        public static string New_btn_ChooseFan = "反选";
        public static string New_btn_ChooseAll = "全选";
        public static string New_btn_P_Shun = "顺时针";
        public static string New_btn_P_Ni = "逆时针";

        /// <summary>
        /// Help text for the drawing area. Each \n in the literal is a real line break, giving one
        /// line per mouse or keyboard shortcut: zoom, pan, show all, select, select all, select
        /// none, invert, undo. This general variant ends with Ctrl plus a digit to select the
        /// pieces of one bed.
        /// </summary>
        public static string New_lb_TiShi = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择裁片：点击鼠标左键\n全选：Ctrl+A\n不选：Ctrl+S\n反选：Ctrl+F\n回退：Ctrl+Z\n选择一床的裁片：Ctrl+数字";
        /// <summary>
        /// Help text for whole-layout mode. It keeps the zoom, pan, show-all and selection
        /// shortcuts but has no line for picking or deleting single objects.
        /// </summary>
        public static string New_lb_TiShi_Whole = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";
        /// <summary>
        /// Piece-mode help. It adds the arrow keys as a second way to pan, box selection, and Del
        /// to delete the selected pieces.
        /// </summary>
        public static string New_lb_TiShi_Piece = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动或者方向键\n全部显示：点击鼠标右键\n选择裁片：点击鼠标左键或者框选\n删除裁片：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";
        /// <summary>
        /// The segment, point, notch and punch help texts follow the piece-mode layout, minus the
        /// arrow-key hint, with only the object word changed in the select and delete lines.
        /// </summary>
        public static string New_lb_TiShi_PartLine = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择段：点击鼠标左键或者框选\n删除段：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";
        public static string New_lb_TiShi_Point = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择点：点击鼠标左键或者框选\n删除点：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";
        public static string New_lb_TiShi_I_Knife = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择剪口：点击鼠标左键或者框选\n删除剪口：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";
        public static string New_lb_TiShi_Pole_Knife = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择冲孔：点击鼠标左键或者框选\n删除冲孔：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";
        /// <summary>
        /// The default help is word for word the piece-mode help without the arrow-key panning
        /// hint.
        /// </summary>
        public static string New_lb_TiShi_default = "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择裁片：点击鼠标左键或者框选\n删除裁片：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z";

        /// <summary>
        /// Segment editing actions: change line, split, merge, reverse, delete, manual ordering,
        /// and splitting at a target point.
        /// </summary>
        public static string New_btn_Part_ChangeLine = "线段变更";
        public static string New_btn_Part_ChaiFen = "拆分";
        public static string New_btn_Part_HeBing = "合并";
        public static string New_btn_Part_FenXiang = "反向";
        public static string New_btn_Part_Del = "删除";
        public static string New_btn_Part_ManualSort = "排序";
        public static string New_btn_Part_TarChaiFen = "目标点拆分";
        /// <summary>
        /// Point actions: insert a midpoint and delete. Several delete buttons share the default
        /// text 删除 but each is its own key.
        /// </summary>
        public static string New_btn_Point_Insert = "插入中分点";
        public static string New_btn_Point_Del = "删除";
        public static string New_btn_I_Del = "删除";
        /// <summary>
        /// The default text of New_btn_I_TO_V is V→I. What the button shows comes from this default
        /// or from the INI file, not from the field name.
        /// </summary>
        public static string New_btn_I_TO_V = "V→I";
        public static string New_btn_I_New = "新增剪口";
        /// <summary>
        /// Punch hole actions: delete one, add one, and delete all.
        /// </summary>
        public static string New_btn_Punch_Del = "删除单个冲孔";
        public static string New_btn_Punch_New = "新增冲孔";
        public static string New_btn_Punch_DelAll = "删除所有冲孔";
        /// <summary>
        /// Shape drawing buttons: circle, rectangle, chamfered rectangle and table. Each one has
        /// its own dialog text group further down.
        /// </summary>
        public static string New_btn_Yuan = "园";
        public static string New_btn_Rect = "矩形";
        public static string New_btn_DaoJiaoRect = "倒角矩形";
        public static string New_btn_Excel = "表格";
        /// <summary>
        /// Group box captions for whole-layout rotation and for drawing.
        /// </summary>
        public static string New_gb_WholeRotate = "整体旋转";
        public static string New_gb_Draw = "绘图";
        /// <summary>
        /// Label of the copy gap input. The unit, mm, is written into the text itself.
        /// </summary>
        public static string New_lb_CopyDis = "复制间隙(mm)";

        /// <summary>
        /// Status texts for the interaction modes. Each names the current mode and the Esc key to
        /// leave it; New_Mode3 and New_Mode21, the two manual sorting modes, also name Enter to
        /// confirm.
        /// </summary>
        public static string New_Mode1 = "当前模式：测量长度\nEsc：退出";
        public static string New_Mode2 = "当前模式：衣片平移\nEsc：退出";
        public static string New_Mode3 = "当前模式：手动排序\nEsc：退出\nEnter：确定";
        /// <summary>
        /// New_Mode21 is declared between New_Mode3 and New_Mode4. It is the segment-level
        /// counterpart of New_Mode3's manual sorting; the number in the name is only a name.
        /// </summary>
        public static string New_Mode21 = "当前模式：对段进行手动排序\nEsc：退出\nEnter：确定";
        public static string New_Mode4 = "当前模式：非衣片\nEsc：退出";
        public static string New_Mode5 = "当前模式：线段变更\nEsc：退出";
        public static string New_Mode6 = "当前模式：修改下刀点\nEsc：退出";
        public static string New_Mode7 = "当前模式：删除衣片\nEsc：退出";
        public static string New_Mode8 = "当前模式：信息查看\nEsc：退出";
        public static string New_Mode9 = "当前模式：刀口模拟\nEsc：退出";
        public static string New_Mode10 = "当前模式：新增冲孔\nEsc：退出";
        public static string New_Mode11 = "当前模式：删除剪口\nEsc：退出";
        public static string New_Mode12 = "当前模式：删除段\nEsc：退出";
        public static string New_Mode13 = "当前模式：删除点\nEsc：退出";
        public static string New_Mode14 = "当前模式：删除冲孔\nEsc：退出";
        public static string New_Mode15 = "当前模式：拆分段\nEsc：退出";
        public static string New_Mode16 = "当前模式：目标点拆分段\nEsc：退出";
        public static string New_Mode17 = "当前模式：路径规划\nEsc：退出";
        public static string New_Mode18 = "当前模式：反向段\nEsc：退出";
        public static string New_Mode19 = "当前模式：合并段\nEsc：退出";
        public static string New_Mode20 = "当前模式：插入中分点\nEsc：退出";
        /// <summary>
        /// Prompt for measuring: click the start point and then the end point with the left mouse
        /// button.
        /// </summary>
        public static string New_Text2 = "点击鼠标左键依次选择测量起点和终点";


        public static string New_lb_CanChoose2 = "可以选择2";
        public static string New_lb_Iknife = "I刀口";



        /// <summary>
        /// Chamfered rectangle dialog: caption, length, width, chamfer radius, and the cancel and
        /// OK buttons.
        /// </summary>
        public static string New_DrawDJRect_Caption = "倒角矩形";
        public static string New_DrawDJRect_lb_len = "长";
        public static string New_DrawDJRect_lb_width = "宽";
        public static string New_DrawDJRect_lb_r = "倒角半径";
        public static string New_DrawDJRect_btn_Cancle = "取消";
        public static string New_DrawDJRect_btn_OK = "确定";

        /// <summary>
        /// Table dialog: row and column counts, cell width and height, and a choice between filling
        /// X first or Y first.
        /// </summary>
        public static string New_Excel_Caption = "表格";
        public static string New_Excel_lb_Row = "行数";
        public static string New_Excel_lb_Lie = "列数";
        public static string New_Excel_lb_Width = "单元格宽度";
        public static string New_Excel_lb_Height = "单元格高度";
        public static string New_Excel_rb_XY = "先X后Y";
        public static string New_Excel_rb_YX = "先Y后X";
        public static string New_Excel_btn_Cancle = "取消";
        public static string New_Excel_btn_OK = "确定";

        /// <summary>
        /// Plain rectangle dialog, laid out like the chamfered one but without the radius.
        /// </summary>
        public static string New_DrawRect_Caption = "矩形";
        public static string New_DrawRect_lb_len = "长";
        public static string New_DrawRect_lb_width = "宽";
        public static string New_DrawRect_btn_Cancle = "取消";
        public static string New_DrawRect_btn_OK = "确定";

        /// <summary>
        /// Circle dialog with a single radius input, plus its cancel and OK buttons.
        /// </summary>
        public static string New_DrawCir_Caption = "园";
        public static string New_DrawCir_lb_r = "半径";
        public static string New_DrawCir_btn_Cancle = "取消";
        public static string New_DrawCir_btn_OK = "确定";

        /// <summary>
        /// Result messages. New_Msg_RisTooBig reports a radius set too large; the others report
        /// that nesting, copying, deletion, conversion or editing has finished.
        /// </summary>
        public static string New_Msg_RisTooBig = "半径设置过大";
        public static string New_Msg_sortFinish="完成排料";
        public static string New_Msg_copyFinish="完成复制";
        public static string New_Msg_delFinish="已经删除";
        public static string New_Msg_changeFinish="完成转换";
        public static string New_Msg_editFinish="完成修改";
        /// <summary>
        /// These two end in a full-width colon, ready for a value to follow: one labels the item
        /// being processed, the other the total.
        /// </summary>
        public static string New_Msg_Opring="正在处理：";
        public static string New_Msg_Total="总共：";


        /// <summary>
        /// Current-operation texts. Each starts with the same 当前操作： prefix and then names the
        /// running task, such as merging segments, automatic sorting, path optimisation, inner-line
        /// detection, duplicate removal, saving or changing start points.
        /// </summary>
        public static string New_CurOpr_HeBingPart = "当前操作：合并所有段";
        public static string New_CurOpr_sortAuto = "当前操作：自动排序";
        public static string New_CurOpr_youHuaPath = "当前操作：优化切割路线";
        public static string New_CurOpr_ShiBieNeiBuXian = "当前操作：识别内部线";
        public static string New_CurOpr_QuChong = "当前操作：去重重复线";
        public static string New_CurOpr_Saveing = "当前操作：保存数据中...";
        public static string New_CurOpr_StartPos = "当前操作：修改下刀点";

        /// <summary>
        /// Piece information labels: index, length and width, and the counts of points, notches and
        /// punch holes. Each ends in a full-width colon.
        /// </summary>
        public static string New_Msg_Index = "编号：";
        public static string New_Msg_LenWidth = "长宽：";
        public static string New_Msg_NumOfPos = "点的个数：";
        public static string New_Msg_NumOfKnife = "刀口的个数：";
        public static string New_Msg_NumOfPunch = "冲孔的个数：";

        /// <summary>
        /// Name for text files. The next group holds a caption for exporting jsmg files, a name for
        /// all files, and a prompt to choose a folder.
        /// </summary>
        public static string New_Msg_File = "文本文件";

        public static string New_Msg_ExportJsmgFile = "导出jsmg文件";
        public static string New_Msg_AllFile = "所有文件";
        public static string New_Msg_ChooseFile = "请选择文件目录：";

        /// <summary>
        /// Layout information labels: date, layout name, length, width, number of pieces, fabric
        /// utilisation and perimeter. Each ends in a full-width colon.
        /// </summary>
        public static string New_Msg_Date="制作日期：";
        public static string New_Msg_fileName="排料图名称：";
        public static string New_Msg_fileLen="排料图长度：";
        public static string New_Msg_fileWidth="排料图宽度：";
        public static string New_Msg_locusNum="衣片数量：";
        public static string New_Msg_fileLiYongLv="面料利用率：";
        public static string New_Msg_Circle="周长：";
        /// <summary>
        /// Text shown while a calculation is in progress.
        /// </summary>
        public static string New_Msg_Caling="计算中......";

        /// <summary>
        /// Error text for wrong input data. New_FileTypeError, just below, reports a file whose
        /// data format is wrong.
        /// </summary>
        public static string New_DataError = "数据输入错误";

        public static string New_FileTypeError="文件数据格式不正确";

        #endregion

        #region 字符串定义
        //界面文本信息
        public static string MainForm_Caption;	
        //标签信息
        public static string Tab_Start;				
        /// <summary>
        /// The fields from here on have no initializer, so each stays null until ReadFile assigns
        /// it. Tab_Start and Tab_Craft hold the captions of the Start and Craft tabs.
        /// </summary>
        public static string Tab_Craft;	
        //菜单信息
        public static string Bar_File;				
        /// <summary>
        /// Menu group captions. ReadFile takes them from section Bar, one key per field of the same
        /// name.
        /// </summary>
        public static string Bar_Common;				
        public static string Bar_ChooseType;		
        public static string Bar_Transformation;	
        public static string Bar_Show;				
        public static string Bar_Para;				
        public static string Bar_CutOrder;			
        public static string Bar_CraftSet;			
        public static string Bar_Knife;				
        //文件菜单按钮
        public static string Btn_OpenFile;			
        /// <summary>
        /// File group buttons, read from section Bar_File: open file, open Tac, Mark and GBR files,
        /// save as, save and exit, exit directly, back and forward.
        /// </summary>
        public static string Btn_OpenTac;			
        public static string Btn_OpenMark;			
        public static string Btn_OpenGBR;			
        public static string Btn_ExMark;			
        public static string Btn_btn_SaveExit;		
        public static string Btn_btn_Exit;			
        public static string Btn_Back;				
        public static string Btn_Forward;			
        //对象菜单按钮
        public static string Btn_Piece;				
        public static string Btn_Point;				
        public static string Btn_Line;				
        public static string Btn_Knife;				
        public static string Btn_I_Knife;			
        public static string Btn_Pole;				
        //几何变换
        public static string Btn_PieceTrans;		
        /// <summary>
        /// Geometric transforms, read from section Bar_Transformation. The Piece fields act on
        /// single pieces and the Whole fields on the whole layout, going by their default texts.
        /// </summary>
        public static string Btn_PieceXFold;		
        public static string Btn_PieceYFold;		
        public static string Btn_PieceAnyFold;		
        public static string Btn_PieceRoate90;		
        public static string Btn_PieceRoate270;		
        public static string Btn_PieceRoate180;		
        public static string Btn_PieceRoateAnyAngle;    
        public static string Btn_WholeRoate;		
        public static string Btn_WholeXFold;		
        public static string Btn_WholeYFold;		
        public static string Btn_WholeRoate90;		
        public static string Btn_WholeRoate180;		
        /// <summary>
        /// The info view and notch simulation buttons are also read from the transformation
        /// section, not from a section of their own.
        /// </summary>
        public static string Btn_Show;				
        public static string Btn_MoNi;				
        //显示开关菜单按钮	
        public static string Btn_Choose;			
        /// <summary>
        /// Display and selection buttons, read from section Bar_Show: cancel, select all and
        /// invert, and toggles for bounding boxes, numbers, start points, empty travel and arrows.
        /// </summary>
        public static string Btn_CancelChoose;		
        public static string Btn_AllChoose;			
        public static string Btn_InvertChoose;		
        public static string Btn_BoundBox;			
        public static string Btn_MarkNum;			
        public static string Btn_StartPos;			
        public static string Btn_EmptyRunPath;		
        public static string Btn_PathArrow;			
        //参数设置
        public static string Btn_ColorPara;			
        /// <summary>
        /// Parameter group, read from section Bar_Para. It holds the English and Chinese language
        /// buttons, user parameters, parameter backup, language choice and the export path.
        /// </summary>
        public static string Btn_English;			
        public static string Btn_Chinese;			
        public static string Btn_UserPara;			
        public static string Btn_ParaBackup;		
        public static string Btn_ChooseLanguage;	
        public static string Btn_SetExPath;			
        //裁剪顺序
        public static string Btn_Order;				
        /// <summary>
        /// Cutting order options: small to large, large to small, shortest distance and manual.
        /// </summary>
        public static string Btn_OrderSmalltoBig;	
        public static string Btn_OrderBigtoSmall;	
        public static string Btn_OrderLeastDis;		
        public static string Btn_OrderManual;		
        //工艺设置
        public static string Btn_Reverse;			
        /// <summary>
        /// Craft settings, read from section Bar_CraftSet. They include reversing, start point,
        /// tool raise and cut-off, duplicate-line removal, measuring, non-piece marking, line
        /// change, inner and outer line conversion, residual cloth cut-off and path planning.
        /// </summary>
        public static string Btn_CutStartPos;		
        public static string Btn_KnifeRaise;		
        public static string Btn_Cutoff;			
        public static string Btn_RemoveRepetLine;	
        public static string Btn_Measure;			
        public static string Btn_NonLocus;			
        public static string Btn_LineChange;		
        public static string Btn_InnerToOuter;		
        public static string Btn_OuterToInner;		
        public static string Btn_KnifeNotUp;		
        public static string Btn_ResidualClothCutOff;    
        public static string Btn_ClearResidualClothCutOffLines;
        public static string Btn_PathPlanning;		
        //刀口菜单按钮
        public static string Btn_KnifeDepth;		
        public static string Btn_ItoV;				
        public static string Btn_ItoRaise;			
        public static string Btn_ItoHollow;			
        public static string Btn_ItoHole;			
        public static string Btn_HoletoI;			
        public static string Btn_VtoI;				
        public static string Btn_ItoA;				
        public static string Btn_Idepth;			
        public static string Btn_RecognizeV;		
        //右键菜单选项
        public static string RightBtn_EnterOper;	
        /// <summary>
        /// Context menu items, read from section RightBtn: confirm, cancel, deselect, select all,
        /// invert, show all, machine range and delete.
        /// </summary>
        public static string RightBtn_CancelOper;	
        public static string RightBtn_CancelChoose;	
        public static string RightBtn_AllChoose;	
        public static string RightBtn_InvertChoose;	
        public static string RightBtn_WholeShow;	
        public static string RightBtn_BedRangeShow;	
        public static string RightBtn_Del;			
        //提示信息
        //插入点（衣片节点处理）
        public static string Info_MeasureSizeStartPos;		
        /// <summary>
        /// Prompts for the end point of a measurement. Its start-point partner is declared just
        /// before it.
        /// </summary>
        public static string Info_MeasureSizeEndPos;		
        //patternmode
        public static string Info_ManualSort;               
        /// <summary>
        /// Pattern-mode prompts that lead through multi-step operations. Each step has its own
        /// text; rotation, for example, asks first for a base point, then for a start point or an
        /// angle, then for a target point.
        /// </summary>
        public static string Info_ManualSortOkCancel;       
        public static string Info_TransPiece;               
        public static string Info_TransStartPos;            
        public static string Info_TransEndPos;              
        public static string Info_RotateCenterPos;          
        public static string Info_RotateFirPos;             
        public static string Info_RotateSecPos;             
        public static string Info_FoldStartPos;             
        public static string Info_FoldEndPos;               
        public static string Info_ChangePiece;              
        public static string Info_ChangeFirPos;             
        public static string Info_ChangeSecPos;             
        public static string Info_ChangeThiPos;             
        public static string Info_ChangeToNum;              
        public static string Info_PathPlanningPiece;        
        public static string Info_PathPlanningFirPos;       
        public static string Info_PathPlanningSecPos;       
        public static string Info_PathPlanningThiPos;       
        public static string Info_PathPlanningOkCancel;     
        ////PartMode
        //新增冲孔(选择片)
        public static string Info_PutIn_AddNewPunch_ChoosePiece;
        //新增冲孔(选择位置)
        public static string Info_PutIn_AddNewPunch_Location;
        //目标点拆分
        public static string Info_PartMode_TarChaiFen_ChoosePiece;
        /// <summary>
        /// Steps of splitting at a target point: choose the piece, then the segment, then the start
        /// point.
        /// </summary>
        public static string Info_PartMode_TarChaiFen_ChoosePart;
        public static string Info_PartMode_TarChaiFen_ChoosePosS;
        //删除冲孔(选择片)
        public static string Info_PutIn_DelPunch_ChoosePiece;
        //删除冲孔(选择点)
        public static string Info_PutIn_DelPunch_ChoosePunch;
        //删除剪口(选择片)
        public static string Info_PutIn_DelI_ChoosePiece;
        //删除剪口(选择点)
        public static string Info_PutIn_DelI_ChoosePunch;

        //手动排序(选择片)
        public static string Info_PartMode_PartSort_ChoosePiece;
        //手动排序(选择段)
        public static string Info_PartMode_PartSort_ChoosePart;

        //拆分(选择片)
        public static string Info_PartMode_ChaiFen_ChoosePiece;
        //拆分(选择段)
        public static string Info_PartMode_ChaiFen_ChoosePart;
        //拆分(选择起点)
        public static string Info_PartMode_ChaiFen_ChoosePosS;
        //拆分(选择终点)
        public static string Info_PartMode_ChaiFen_ChoosePosE;
        //中分(选择片)
        public static string Info_PartMode_ZhongFen_ChoosePiece;
        //中分(选择段)
        public static string Info_PartMode_ZhongFen_ChoosePart;
        //中分(选择起点)
        public static string Info_PartMode_ZhongFen_ChoosePosS;
        //中分(选择终点)
        public static string Info_PartMode_ZhongFen_ChoosePosE;
        //合并(选择片)
        public static string Info_PartMode_HeBing_ChoosePiece;
        //合并(第一段)
        public static string Info_PartMode_HeBing_ChooseFirPart;
        //合并(第二段)
        public static string Info_PartMode_HeBing_ChooseSecPart;
        //删除(选择片)
        public static string Info_PutIn_Del_ChoosePiece;
        //删除(点击删除)
        public static string Info_PutIn_Del_Element;
        //线段变更(选择片)
        public static string Info_PartMode_ChangeLine_ChoosePiece;
        //线段变更(选择段)
        public static string Info_PartMode_ChangeLine_ChooseFirPart;
        //线段变更(选择片)
        public static string Info_PartMode_ChangeLine_ChooseNewPiece;
        //反向(选择片)
        public static string Info_PartMode_FanXiang_ChoosePiece;
        //反向(选择段)
        public static string Info_PartMode_FanXiang_ChoosePart;
        //修改下刀点(选择片)
        public static string Info_ChangeStartPosPiece;
        //修改下刀点(选择点)
        public static string Info_ChangeStartPosPoint;
        //反向(选择片)
        public static string Info_ReversePiece;
        //反向(选择点)
        public static string Info_ReversePoint;
        //转换(选择片)
        public static string Info_ConversePiece;
        //转换(选择位置)
        public static string Info_ConverseSelectPos;
        //去除重复线(选择第一个片)
        public static string Info_DeleteRepeatAreaFirstPiece;
        //去除重复线(选择第二个片)
        public static string Info_DeleteRepeatAreaSecondPiece;
        //删除(点击删除)
        public static string Info_PutIn_DelPiece;
        //测量控件相应信息
        public static string MeasureLen;				
        /// <summary>
        /// Measurement labels for the X and Y components. Together with MeasureLen they are stored
        /// in section Ctrl.
        /// </summary>
        public static string MeasureLenX;				
        public static string MeasureLenY;				
        //ColorChooseForm
        public static string ColorChooseForm_Caption;	
        /// <summary>
        /// Texts of the colour settings form (caption, exit, save, colour list), followed by pen
        /// colour names. All of them are stored in section Color.
        /// </summary>
        public static string ColorChooseForm_Exit;		
        public static string ColorChooseForm_Save;		
        public static string ColorChooseForm_ColorList;	
        public static string PenColor_BackGroundColor;	
        public static string PenColor_OneMeter;			
        public static string PenColor_CutBed;			
        //衣片上每条路径编号（结合衣片编号使用）
        public static string PenColor_NonChoosed;		
        //选中的衣片图形
        public static string PenColor_Choosed;			
        public static string PenColor_InnerLine;        
        public static string PenColor_OuterLine;        
        public static string PenColor_Iknife;           
        public static string PenColor_SameSerialNum;	
        public static string PenColor_SerialNum;		
        public static string PenColor_FollowAfter;		
        public static string PenColor_CutBeginPos;		
        public static string PenColor_RaiseCutPos;		
        public static string PenColor_DisRaiseCutPos;	
        public static string PenColor_CutDown;			
        public static string PenColor_LineCutOff;		
        public static string PenColor_LineRectCutOff;	
        public static string PenColor_XCutOffRule;		
        public static string PenColor_YCutOffRule;		
        public static string PenColor_Cutting;			
        public static string PenColor_Label;			
        public static string PenColor_CenterPos;		
        public static string PenColor_BoundBox;         
        public static string PenColor_Mark;				
        public static string PenColor_NonLocus;			
        public static string PenColor_EmptyRunPath;		
        /// <summary>
        /// Names of the colours offered for those elements, from black to grey.
        /// </summary>
        public static string PenColor_Black;			
        public static string PenColor_Green;			
        public static string PenColor_Blue;				
        public static string PenColor_Yellow;			
        public static string PenColor_DarkRed;          
        public static string PenColor_White;			
        public static string PenColor_SteelBlue;		
        public static string PenColor_Turquoise;		
        public static string PenColor_Pink;				
        public static string PenColor_LightGreen;		
        public static string PenColor_Orange;			
        public static string PenColor_Red;				
        public static string PenColor_YellowGreen;		
        public static string PenColor_Purple;			
        public static string PenColor_DarkBlue;			
        public static string PenColor_Gray;

        //用户参数设置
        public static string UserPara;				
        /// <summary>
        /// User parameter dialog texts: headings for item, set value and valid range, then one name
        /// per parameter.
        /// </summary>
        public static string Project;				
        public static string SetValue;				
        public static string Range;					
        public static string MacBedLength;			
        public static string MacBedWidth;			
        public static string CutWidth;				
        public static string CutLength;				
        public static string PtoIOffset;			
        public static string IDepth;				
        public static string RepeatCutMinLen;		
        public static string RepeatCutMaxWidth;		
        public static string CutOff_XLength;		
        public static string CutOff_YLength;		
        public static string Extra_XLength;			
        public static string Extra_YLength;			
        public static string CutOff_MinLenth;       
        public static string OverLapValue;			
        /// <summary>
        /// Label for turning overlap detection on or off. Its values are presented with the Yes and
        /// No texts declared just below.
        /// </summary>
        public static string IsOverlapDo;			
        public static string DataUnit;		
        public static string Yes;	
        public static string No;	
        /// <summary>
        /// The four data unit choices. Their default texts name 0.1 mm, 0.1 inch, 0.01 mm and 0.01
        /// inch.
        /// </summary>
        public static string DataUnit01mm;			
        public static string DataUnit01inch;		
        public static string DataUnit001mm;			
        public static string DataUnit001inch;		
        public static string ValidValue;			
        /// <summary>
        /// Label of the move distance, kept in section Panel_Move.
        /// </summary>
        public static string Lb_MoveDis;	
        public static string Btn_Confirm;			
        /// <summary>
        /// Message that a change takes effect after the program restarts. It is the only key kept
        /// in section InfoDialog.
        /// </summary>
        public static string ReStartSoft;           
        //I刀口深度	
        public static string IKifeDepth;			
        public static string IKifeDepthInput;		
        public static string Depth;					
        public static string DepthValidValue;		
        //ManualPathPlanning
        public static string ManualPathPlanning;		
        /// <summary>
        /// Manual path planning dialog texts: segments already contained, cutting order input,
        /// deselect, and reminders.
        /// </summary>
        public static string ContainSegment;			
        public static string CropSequenceInput;			
        public static string Deselect;					
        public static string CropSequenceFirstInput;	
        public static string FollowTips;				
        public static string ManualClose;               
        //V刀口识别
        public static string RecognizeV;				
        /// <summary>
        /// V notch recognition texts. Their defaults in ReadFile are English words, while the other
        /// sections use Chinese defaults.
        /// </summary>
        public static string VWidth;					
        public static string VDepth;					
        public static string MaxValue;					
        public static string MinValue;					
        public static string RecommendValue;			
        //messagebox
        //--控件信息
        //请选择裁片
        public static string SelectPiece;				
        //请重新选择起点
        public static string SelectStartPos;            
        //并且选择起点和终点
        public static string ReselectStartEndPos;       
        //请选择起点终点和中间点
        public static string ReselectStartEndMiddlePos;	
        //重新选择接受线段变更的裁片
        public static string ReselectRecieveChangeLinePiece;
        //当前操作无意义
        public static string OperationMeaningless;		
        //请重新选择一个点
        public static string ReselectPos;				
        //请手动关闭对话框
        public static string CloseManually;             
        //--对话窗口信息
        //请先清除残留布切断线，再进行排样操作
        public static string ClearResidualCloth;		
        //--是否继续排样
        public static string DetectingOverlap;			
        //--请调小冲孔到I转化的偏移量，提高冲孔到I转化率！
        public static string AdjustParameterPoleToIOffset;
        //--排料图中存在超过一米行的衣片，请先对其进行线段变更
        public static string PromptChangeLine;			
        //--是否改变当前片所有线反向
        public static string ChangeDerectionSelectedPart;
        //--已经添加残留布
        public static string AddResidualLines;			
        //--没有刀口无法进行模拟
        public static string CannotMoNi;				
        //--线段变更完成
        public static string ChangeLineOver;			
        //--完成修改下刀点
        public static string ChangeStartPosOver;		
        //--已经删除残留布
        public static string ClearResidualLines;		
        //--已经删除所有冲孔
        public static string DelPoles;				
        //--已经完成水平对折
        public static string FoldX;					
        //--已经完成水平对折
        public static string FoldY;					
        //--已经旋转180度
        public static string Rotate180;				
        //--已经旋转90度
        public static string Rotate90;				
        //--保存成功
        public static string SaveSuccessfully;		
        //--是否保存该文件？
        public static string IsSaveFile;			
        //--请打开MARK文件
        public static string OpenMarkFile;			
        //--文件格式错误
        public static string FileFormatError;		
        //--请检查是否丢失了第几片衣片
        public static string LostPiece;				
        //--请检查是否丢失了第几片裁片的第N个数据
        public static string LostPieceData;			
        //--文件中的数据单位与用户参数设置的数据单位不一致，选择文件数据单位？
        public static string DataUnitInconsistent;	
        //--文件数据单位选择
        public static string DataUnitChoose;		
        /// <summary>
        /// Message that the selected pieces do not meet the conditions for removing duplicate lines
        /// set in the user parameters.
        /// </summary>
        public static string DeleteRepeatLine;		

        public static string LengthTooLong;			//去除重复线后可能会出现衣片长度大于裁剪台长度不适合裁剪，请确认裁剪台长度或先对衣片进行线段变更。
        /// <summary>
        /// Caption for choosing which object to reverse.
        /// </summary>
        public static string ReverseChoose;			
        //Lab
        public static string Lab_XYLength;			
        /// <summary>
        /// Labels for length and width and for the total number of pieces, read from section Lab.
        /// </summary>
        public static string Lab_TotalNum;			



        #endregion

        #region 方法定义
        ///<summary>
        ///读取文件中有关界面的字体内容
        ///</summary>
        public static void ReadFile()
        {
            // Creates the folder and an empty file first, so LoadFromFile has a file to open even
            // for a language that has never been saved.
            CreatPath();
            // A fresh MemIniFile on each call, so nothing from an earlier read or from another
            // language's file carries over into this one.
            MemIniFile memInifile = new MemIniFile();
            // The file is decoded as gb2312. Encoding.GetEncoding throws if that code page is not
            // available to the runtime, and a file saved in a different encoding such as UTF-8
            // would decode into the wrong characters.
            memInifile.LoadFromFile(Path, Encoding.GetEncoding("gb2312"));
      

            #region 新增字符串的读取
            // Each call passes a section, a key and a default text. In section New the key equals
            // the field name, and for most keys the default repeats the field's initial Chinese
            // value.
            New_MainForm_gp_PieceRotate = memInifile.GetString("New", "New_MainForm_gp_PieceRotate", "裁片旋转（选中裁片，然后旋转）");
            New_ShowMsg_DealData_Caption = memInifile.GetString("New", "New_ShowMsg_DealData_Caption", "加载中");
            New_ShowMsg_DealData_lb_Name = memInifile.GetString("New", "New_ShowMsg_DealData_lb_Name", "操作内容");
            New_ShowMsg_DealData_lb_JinDu = memInifile.GetString("New", "New_ShowMsg_DealData_lb_JinDu", "进度信息");
            New_ShowMsg_DealData_btn_OK = memInifile.GetString("New", "New_ShowMsg_DealData_btn_OK", "终止操作");


            // Object level names and display toggles follow. Each result overwrites the field's
            // initial value.
            New_FileName = memInifile.GetString("New", "New_FileName", "文件名");
            New_btn_Piece = memInifile.GetString("New", "New_btn_Piece", "裁片");
            New_btn_Part = memInifile.GetString("New", "New_btn_Part", "段");
            New_btn_Point = memInifile.GetString("New", "New_btn_Point", "点");
            New_btn_I = memInifile.GetString("New", "New_btn_I", "剪口");
            New_btn_Punch = memInifile.GetString("New", "New_btn_Punch", "冲孔");
            New_btn_Whole = memInifile.GetString("New", "New_btn_Whole", "整体");
            New_btn_BoundingBoxShow = memInifile.GetString("New", "New_btn_BoundingBoxShow", "外包");
            New_btn_EmptyRunShow = memInifile.GetString("New", "New_btn_EmptyRunShow", "空行程");
            New_btn_ArrowsShow = memInifile.GetString("New", "New_btn_ArrowsShow", "方向");
            New_btn_AllStartPos = memInifile.GetString("New", "New_btn_AllStartPos", "更改所有下刀点");
            New_btn_Auto = memInifile.GetString("New", "New_btn_Auto", "自动排料");
            // The default texts here are 去重复线(独立) and 去重复线(合并), shorter than the initial values of
            // these two fields.
            New_btn_QuChong = memInifile.GetString("New", "New_btn_QuChong", "去重复线(独立)");
            New_btn_QuChong_HeBing = memInifile.GetString("New", "New_btn_QuChong_HeBing", "去重复线(合并)");
            New_btn_NeiBuXian = memInifile.GetString("New", "New_btn_NeiBuXian", "自动识别内部线");
            New_btn_Part_HeBing_AllAuto = memInifile.GetString("New", "New_btn_Part_HeBing_AllAuto", "合并所有段");
            New_btn_DeleteLocus = memInifile.GetString("New", "New_btn_DeleteLocus", "删除衣片");
            New_btn_DeletePole = memInifile.GetString("New", "New_btn_DeletePole", "删除所有冲孔");
            New_btn_Copy_Right = memInifile.GetString("New", "New_btn_Copy_Right", "复制→右");
            New_btn_Copy_Up = memInifile.GetString("New", "New_btn_Copy_Up", "复制→上");
            New_btn_AutoYouHua = memInifile.GetString("New", "New_btn_AutoYouHua", "一键优化切割");
            New_btn_ChooseFan = memInifile.GetString("New", "New_btn_ChooseFan", "反选");
            New_btn_ChooseAll = memInifile.GetString("New", "New_btn_ChooseAll", "全选");
            New_btn_P_Shun = memInifile.GetString("New", "New_btn_P_Shun", "顺时针");
            New_btn_P_Ni = memInifile.GetString("New", "New_btn_P_Ni", "逆时针");
            // The help defaults are the same multi-line literals used as field initializers, with
            // each \n a real line break.
            New_lb_TiShi = memInifile.GetString("New", "New_lb_TiShi", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择裁片：点击鼠标左键\n全选：Ctrl+A\n不选：Ctrl+S\n反选：Ctrl+F\n回退：Ctrl+Z\n选择一床的裁片：Ctrl+数字");
            New_lb_TiShi_Whole = memInifile.GetString("New", "New_lb_TiShi_Whole", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");
            New_lb_TiShi_Piece = memInifile.GetString("New", "New_lb_TiShi_Piece", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动或者方向键\n全部显示：点击鼠标右键\n选择裁片：点击鼠标左键或者框选\n删除裁片：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");
            New_lb_TiShi_PartLine = memInifile.GetString("New", "New_lb_TiShi_PartLine", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择段：点击鼠标左键或者框选\n删除段：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");
            New_lb_TiShi_Point = memInifile.GetString("New", "New_lb_TiShi_Point", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择点：点击鼠标左键或者框选\n删除点：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");
            New_lb_TiShi_I_Knife = memInifile.GetString("New", "New_lb_TiShi_I_Knife", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择剪口：点击鼠标左键或者框选\n删除剪口：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");
            New_lb_TiShi_Pole_Knife = memInifile.GetString("New", "New_lb_TiShi_Pole_Knife", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择冲孔：点击鼠标左键或者框选\n删除冲孔：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");
            New_lb_TiShi_default = memInifile.GetString("New", "New_lb_TiShi_default", "缩放：旋转鼠标滚轮\n平移：按下鼠标滚轮并拖动\n全部显示：点击鼠标右键\n选择裁片：点击鼠标左键或者框选\n删除裁片：Del\n全选：Ctrl + A\n不选：Ctrl + S\n反选：Ctrl + F\n回退：Ctrl + Z");

            // Segment, point, notch and punch action labels, then the drawing buttons and the copy
            // gap label. Several share the default 删除 but keep separate keys.
            New_btn_Part_ChangeLine = memInifile.GetString("New", "New_btn_Part_ChangeLine", "线段变更");
            New_btn_Part_ChaiFen = memInifile.GetString("New", "New_btn_Part_ChaiFen", "拆分");
            New_btn_Part_HeBing = memInifile.GetString("New", "New_btn_Part_HeBing", "合并");
            New_btn_Part_FenXiang = memInifile.GetString("New", "New_btn_Part_FenXiang", "反向");
            New_btn_Part_Del = memInifile.GetString("New", "New_btn_Part_Del", "删除");
            New_btn_Part_ManualSort = memInifile.GetString("New", "New_btn_Part_ManualSort", "排序");
            New_btn_Part_TarChaiFen = memInifile.GetString("New", "New_btn_Part_TarChaiFen", "目标点拆分");
            New_btn_Point_Insert = memInifile.GetString("New", "New_btn_Point_Insert", "插入中分点");
            New_btn_Point_Del = memInifile.GetString("New", "New_btn_Point_Del", "删除");
            New_btn_I_Del = memInifile.GetString("New", "New_btn_I_Del", "删除");
            New_btn_I_TO_V = memInifile.GetString("New", "New_btn_I_TO_V", "V→I");
            New_btn_I_New = memInifile.GetString("New", "New_btn_I_New", "新增剪口");
            New_btn_Punch_Del = memInifile.GetString("New", "New_btn_Punch_Del", "删除单个冲孔");
            New_btn_Punch_New = memInifile.GetString("New", "New_btn_Punch_New", "新增冲孔");
            New_btn_Punch_DelAll = memInifile.GetString("New", "New_btn_Punch_DelAll", "删除所有冲孔");
            New_btn_Yuan = memInifile.GetString("New", "New_btn_Yuan", "园");
            New_btn_Rect = memInifile.GetString("New", "New_btn_Rect", "矩形");
            New_btn_DaoJiaoRect = memInifile.GetString("New", "New_btn_DaoJiaoRect", "倒角矩形");
            New_btn_Excel = memInifile.GetString("New", "New_btn_Excel", "表格");
            New_gb_WholeRotate = memInifile.GetString("New", "New_gb_WholeRotate", "整体旋转");
            New_gb_Draw = memInifile.GetString("New", "New_gb_Draw", "绘图");
            New_lb_CopyDis = memInifile.GetString("New", "New_lb_CopyDis", "复制间隙(mm)");

            // Keys New_Mode1 to New_Mode21 map one to one onto the fields of the same name. The
            // number is only part of the key, not a position in any list.
            New_Mode1 = memInifile.GetString("New", "New_Mode1", "当前模式：测量长度\nEsc：退出");
            New_Mode2 = memInifile.GetString("New", "New_Mode2", "当前模式：衣片平移\nEsc：退出");
            New_Mode3 = memInifile.GetString("New", "New_Mode3", "当前模式：手动排序\nEsc：退出\nEnter：确定");
            New_Mode21 = memInifile.GetString("New", "New_Mode21", "当前模式：对段进行手动排序\nEsc：退出\nEnter：确定");
            New_Mode4 = memInifile.GetString("New", "New_Mode4", "当前模式：非衣片\nEsc：退出");
            New_Mode5 = memInifile.GetString("New", "New_Mode5", "当前模式：线段变更\nEsc：退出");
            New_Mode6 = memInifile.GetString("New", "New_Mode6", "当前模式：修改下刀点\nEsc：退出");
            New_Mode7 = memInifile.GetString("New", "New_Mode7", "当前模式：删除衣片\nEsc：退出");
            New_Mode8 = memInifile.GetString("New", "New_Mode8", "当前模式：信息查看\nEsc：退出");
            New_Mode9 = memInifile.GetString("New", "New_Mode9", "当前模式：刀口模拟\nEsc：退出");
            New_Mode10 = memInifile.GetString("New", "New_Mode10", "当前模式：新增冲孔\nEsc：退出");
            New_Mode11 = memInifile.GetString("New", "New_Mode11", "当前模式：删除剪口\nEsc：退出");
            New_Mode12 = memInifile.GetString("New", "New_Mode12", "当前模式：删除段\nEsc：退出");
            New_Mode13 = memInifile.GetString("New", "New_Mode13", "当前模式：删除点\nEsc：退出");
            New_Mode14 = memInifile.GetString("New", "New_Mode14", "当前模式：删除冲孔\nEsc：退出");
            New_Mode15 = memInifile.GetString("New", "New_Mode15", "当前模式：拆分段\nEsc：退出");
            New_Mode16 = memInifile.GetString("New", "New_Mode16", "当前模式：目标点拆分段\nEsc：退出");
            New_Mode17 = memInifile.GetString("New", "New_Mode17", "当前模式：路径规划\nEsc：退出");
            New_Mode18 = memInifile.GetString("New", "New_Mode18", "当前模式：反向段\nEsc：退出");
            New_Mode19 = memInifile.GetString("New", "New_Mode19", "当前模式：合并段\nEsc：退出");
            New_Mode20 = memInifile.GetString("New", "New_Mode20", "当前模式：插入中分点\nEsc：退出");
            New_Text2 = memInifile.GetString("New", "New_Text2", "点击鼠标左键依次选择测量起点和终点");


            // Two short labels read from section New like the rest of this block.
            New_lb_CanChoose2 = memInifile.GetString("New", "New_lb_CanChoose2", "可以选择2");
            New_lb_Iknife = memInifile.GetString("New", "New_lb_Iknife", "I刀口");



            // The chamfered rectangle, table, rectangle and circle dialog texts follow, one block
            // per dialog, each ending with its cancel and OK buttons.
            New_DrawDJRect_Caption = memInifile.GetString("New", "New_DrawDJRect_Caption", "倒角矩形");
            New_DrawDJRect_lb_len = memInifile.GetString("New", "New_DrawDJRect_lb_len", "长");
            New_DrawDJRect_lb_width = memInifile.GetString("New", "New_DrawDJRect_lb_width", "宽");
            New_DrawDJRect_lb_r = memInifile.GetString("New", "New_DrawDJRect_lb_r", "倒角半径");
            New_DrawDJRect_btn_Cancle = memInifile.GetString("New", "New_DrawDJRect_btn_Cancle", "取消");
            New_DrawDJRect_btn_OK = memInifile.GetString("New", "New_DrawDJRect_btn_OK", "确定");

            // Table dialog texts, including the X-first and Y-first radio choices.
            New_Excel_Caption = memInifile.GetString("New", "New_Excel_Caption", "表格");
            New_Excel_lb_Row = memInifile.GetString("New", "New_Excel_lb_Row", "行数");
            New_Excel_lb_Lie = memInifile.GetString("New", "New_Excel_lb_Lie", "列数");
            New_Excel_lb_Width = memInifile.GetString("New", "New_Excel_lb_Width", "单元格宽度");
            New_Excel_lb_Height = memInifile.GetString("New", "New_Excel_lb_Height", "单元格高度");
            New_Excel_rb_XY = memInifile.GetString("New", "New_Excel_rb_XY", "先X后Y");
            New_Excel_rb_YX = memInifile.GetString("New", "New_Excel_rb_YX", "先Y后X");
            New_Excel_btn_Cancle = memInifile.GetString("New", "New_Excel_btn_Cancle", "取消");
            New_Excel_btn_OK = memInifile.GetString("New", "New_Excel_btn_OK", "确定");

            // Plain rectangle dialog texts.
            New_DrawRect_Caption = memInifile.GetString("New", "New_DrawRect_Caption", "矩形");
            New_DrawRect_lb_len = memInifile.GetString("New", "New_DrawRect_lb_len", "长");
            New_DrawRect_lb_width = memInifile.GetString("New", "New_DrawRect_lb_width", "宽");
            New_DrawRect_btn_Cancle = memInifile.GetString("New", "New_DrawRect_btn_Cancle", "取消");
            New_DrawRect_btn_OK = memInifile.GetString("New", "New_DrawRect_btn_OK", "确定");

            // Circle dialog texts.
            New_DrawCir_Caption = memInifile.GetString("New", "New_DrawCir_Caption", "园");
            New_DrawCir_lb_r = memInifile.GetString("New", "New_DrawCir_lb_r", "半径");
            New_DrawCir_btn_Cancle = memInifile.GetString("New", "New_DrawCir_btn_Cancle", "取消");
            New_DrawCir_btn_OK = memInifile.GetString("New", "New_DrawCir_btn_OK", "确定");

            // Finish messages and the two colon-terminated progress prefixes.
            New_Msg_RisTooBig = memInifile.GetString("New", "New_Msg_RisTooBig", "半径设置过大");
            New_Msg_sortFinish = memInifile.GetString("New", "New_Msg_sortFinish", "完成排料");
            New_Msg_copyFinish = memInifile.GetString("New", "New_Msg_copyFinish", "完成复制");
            New_Msg_delFinish = memInifile.GetString("New", "New_Msg_delFinish", "已经删除");
            New_Msg_changeFinish = memInifile.GetString("New", "New_Msg_changeFinish", "完成转换");
            New_Msg_editFinish = memInifile.GetString("New", "New_Msg_editFinish", "完成修改");
            New_Msg_Opring = memInifile.GetString("New", "New_Msg_Opring", "正在处理：");
            New_Msg_Total = memInifile.GetString("New", "New_Msg_Total", "总共：");
           

            // Current-operation texts, each with the same prefix in its default.
            New_CurOpr_HeBingPart = memInifile.GetString("New", "New_CurOpr_HeBingPart", "当前操作：合并所有段");
            New_CurOpr_sortAuto = memInifile.GetString("New", "New_CurOpr_sortAuto", "当前操作：自动排序");
            New_CurOpr_youHuaPath = memInifile.GetString("New", "New_CurOpr_youHuaPath", "当前操作：优化切割路线");
            New_CurOpr_ShiBieNeiBuXian = memInifile.GetString("New", "New_CurOpr_ShiBieNeiBuXian", "当前操作：识别内部线");
            New_CurOpr_QuChong = memInifile.GetString("New", "New_CurOpr_QuChong", "当前操作：去重重复线");
            New_CurOpr_Saveing = memInifile.GetString("New", "New_CurOpr_Saveing", "当前操作：保存数据中...");
            New_CurOpr_StartPos = memInifile.GetString("New", "New_CurOpr_StartPos", "当前操作：修改下刀点");
            
            // Piece information labels.
            New_Msg_Index = memInifile.GetString("New", "New_Msg_Index", "编号：");
            New_Msg_LenWidth = memInifile.GetString("New", "New_Msg_LenWidth", "长宽：");
            New_Msg_NumOfPos = memInifile.GetString("New", "New_Msg_NumOfPos", "点的个数：");
            New_Msg_NumOfKnife = memInifile.GetString("New", "New_Msg_NumOfKnife", "刀口的个数：");
            New_Msg_NumOfPunch = memInifile.GetString("New", "New_Msg_NumOfPunch", "冲孔的个数：");

            // File type name, then export caption, all-files name and folder prompt.
            New_Msg_File = memInifile.GetString("New", "New_Msg_File", "文本文件");

            New_Msg_ExportJsmgFile = memInifile.GetString("New", "New_Msg_ExportJsmgFile", "导出jsmg文件");
            New_Msg_AllFile = memInifile.GetString("New", "New_Msg_AllFile", "所有文件");
            New_Msg_ChooseFile = memInifile.GetString("New", "New_Msg_ChooseFile", "请选择文件目录：");

            // Layout information labels and the calculating text.
            New_Msg_Date = memInifile.GetString("New", "New_Msg_Date", "制作日期：");
            New_Msg_fileName = memInifile.GetString("New", "New_Msg_fileName", "排料图名称：");
            New_Msg_fileLen = memInifile.GetString("New", "New_Msg_fileLen", "排料图长度：");
            New_Msg_fileWidth = memInifile.GetString("New", "New_Msg_fileWidth", "排料图宽度：");
            New_Msg_locusNum = memInifile.GetString("New", "New_Msg_locusNum", "衣片数量：");
            New_Msg_fileLiYongLv = memInifile.GetString("New", "New_Msg_fileLiYongLv", "面料利用率：");
            New_Msg_Circle = memInifile.GetString("New", "New_Msg_Circle", "周长：");
            New_Msg_Caling = memInifile.GetString("New", "New_Msg_Caling", "计算中......");
           

            // Error message for wrong input data.
            New_DataError = memInifile.GetString("New", "New_DataError", "数据输入错误");


            // Last key of section New. The rest of ReadFile fills the fields that have no
            // initializer.
            New_FileTypeError = memInifile.GetString("New", "New_FileTypeError", "文件数据格式不正确");
            #endregion

            #region 原有字符串的读取

            // From here on each interface area has its own section: MainForm, Tab, Bar, Bar_File
            // and so on. These fields get their first non-null value from this call.
            MainForm_Caption = memInifile.GetString("MainForm", "MainForm_Caption", "文件编辑系统");
            //标签信息
            Tab_Start = memInifile.GetString("Tab", "Tab_Start", "开始");
            // Tab captions come from section Tab.
            Tab_Craft = memInifile.GetString("Tab", "Tab_Craft", "工艺");


            //菜单信息
            Bar_File = memInifile.GetString("Bar", "Bar_File", "文件");
            // Menu group captions come from section Bar.
            Bar_Common = memInifile.GetString("Bar", "Bar_Common", "常用");
            Bar_ChooseType = memInifile.GetString("Bar", "Bar_ChooseType", "选择对象");
            Bar_Transformation = memInifile.GetString("Bar", "Bar_Transformation", "几何变换");
            Bar_Show = memInifile.GetString("Bar", "Bar_Show", "显示");
            Bar_Para = memInifile.GetString("Bar", "Bar_Para", "参数设置");
            Bar_CutOrder = memInifile.GetString("Bar", "Bar_CutOrder", "裁剪顺序");
            Bar_CraftSet = memInifile.GetString("Bar", "Bar_CraftSet", "工艺设置");
            Bar_Knife = memInifile.GetString("Bar", "Bar_Knife", "刀口");


            //文件菜单按钮
            Btn_OpenFile = memInifile.GetString("Bar_File", "Btn_OpenFile", "打开文件");
            // The file buttons come from section Bar_File, whose name equals the key Bar_File in
            // section Bar. A group caption and its buttons therefore live in different sections.
            Btn_OpenTac = memInifile.GetString("Bar_File", "Btn_OpenTac", "打开Tac文件");
            Btn_OpenMark = memInifile.GetString("Bar_File", "Btn_OpenMark", "打开Mark文件");
            Btn_OpenGBR = memInifile.GetString("Bar_File", "Btn_OpenGBR", "打开GBR文件");
            Btn_ExMark = memInifile.GetString("Bar_File", "Btn_ExMark", "另存为");
            Btn_btn_SaveExit = memInifile.GetString("Bar_File", "Btn_btn_SaveExit", "保存并退出");
            Btn_btn_Exit = memInifile.GetString("Bar_File", "Btn_btn_Exit", "直接退出");
            Btn_Back = memInifile.GetString("Bar_File", "Btn_Back", "回退");
            Btn_Forward = memInifile.GetString("Bar_File", "Btn_Forward", "前进");

            //对象菜单按钮
            Btn_Piece = memInifile.GetString("Bar_ChooseType", "Btn_Piece", "衣片");
            // Object type buttons come from section Bar_ChooseType.
            Btn_Point = memInifile.GetString("Bar_ChooseType", "Btn_Point", "点");
            Btn_Line = memInifile.GetString("Bar_ChooseType", "Btn_Line", "线");
            Btn_Knife = memInifile.GetString("Bar_ChooseType", "Btn_Knife", "刀口");
            Btn_I_Knife = memInifile.GetString("Bar_ChooseType", "Btn_I_Knife", "I刀口");
            Btn_Pole = memInifile.GetString("Bar_ChooseType", "Btn_Pole", "冲孔");
            //几何变换
            Btn_PieceTrans = memInifile.GetString("Bar_Transformation", "Btn_PieceTrans", "平移衣片");
            // Transformation buttons. The defaults carry the degree sign for rotations and call
            // the Piece X fold vertical and the Piece Y fold horizontal.
            Btn_PieceXFold = memInifile.GetString("Bar_Transformation", "Btn_PieceXFold", "对折-垂直");
            Btn_PieceYFold = memInifile.GetString("Bar_Transformation", "Btn_PieceYFold", "对折-水平");
            Btn_PieceAnyFold = memInifile.GetString("Bar_Transformation", "Btn_PieceAnyFold", "对折-任意");
            Btn_PieceRoate90 = memInifile.GetString("Bar_Transformation", "Btn_PieceRoate90", "旋转90°");
            Btn_PieceRoate270 = memInifile.GetString("Bar_Transformation", "Btn_PieceRoate270", "旋转270°");
            Btn_PieceRoate180 = memInifile.GetString("Bar_Transformation", "Btn_PieceRoate180", "旋转180°");
            Btn_PieceRoateAnyAngle = memInifile.GetString("Bar_Transformation", "Btn_PieceRoateAnyAngle", "旋转任意");
            Btn_WholeRoate = memInifile.GetString("Bar_Transformation", "Btn_WholeRoate", "整体");
            Btn_WholeXFold = memInifile.GetString("Bar_Transformation", "Btn_WholeXFold", "对折垂直");
            Btn_WholeYFold = memInifile.GetString("Bar_Transformation", "Btn_WholeYFold", "对折水平");
            Btn_WholeRoate90 = memInifile.GetString("Bar_Transformation", "Btn_WholeRoate90", "旋转90°");
            Btn_WholeRoate180 = memInifile.GetString("Bar_Transformation", "Btn_WholeRoate180", "旋转180°");
            Btn_Show = memInifile.GetString("Bar_Transformation", "Btn_Show", "信息查看");
            Btn_MoNi = memInifile.GetString("Bar_Transformation", "Btn_MoNi", "衣片刀口模拟");
            //显示开关菜单按钮
            Btn_Choose = memInifile.GetString("Bar_Show", "Btn_Choose", "选择");
            // Display switches come from section Bar_Show.
            Btn_CancelChoose = memInifile.GetString("Bar_Show", "Btn_CancelChoose", "取消选择");
            Btn_AllChoose = memInifile.GetString("Bar_Show", "Btn_AllChoose", "全部选择");
            Btn_InvertChoose = memInifile.GetString("Bar_Show", "Btn_InvertChoose", "方向选择");
            Btn_BoundBox = memInifile.GetString("Bar_Show", "Btn_BoundBox", "显示外包矩形");
            Btn_MarkNum = memInifile.GetString("Bar_Show", "Btn_MarkNum", "显示标号");
            Btn_StartPos = memInifile.GetString("Bar_Show", "Btn_StartPos", "显示起点");
            Btn_EmptyRunPath = memInifile.GetString("Bar_Show", "Btn_EmptyRunPath", "显示空行程");
            Btn_PathArrow = memInifile.GetString("Bar_Show", "Btn_PathArrow", "显示箭头");
            //参数设置
            Btn_ColorPara = memInifile.GetString("Bar_Para", "Btn_ColorPara", "颜色设置");
            // Parameter buttons come from section Bar_Para. The English and Chinese button texts
            // are themselves read from the current language file.
            Btn_English = memInifile.GetString("Bar_Para", "Btn_English", "英语");
            Btn_Chinese = memInifile.GetString("Bar_Para", "Btn_Chinese", "简体中文");
            Btn_UserPara = memInifile.GetString("Bar_Para", "Btn_UserPara", "用户参数");
            Btn_ParaBackup = memInifile.GetString("Bar_Para", "Btn_ParaBackup", "参数备份");
            Btn_ChooseLanguage = memInifile.GetString("Bar_Para", "Btn_ChooseLanguage", "选择语言");
            Btn_SetExPath = memInifile.GetString("Bar_Para", "Btn_SetExPath", "设置导出路径");
            //裁剪顺序
            Btn_Order = memInifile.GetString("Bar_CutOrder", "Btn_Order", "排序");
            // Cutting order options come from section Bar_CutOrder.
            Btn_OrderSmalltoBig = memInifile.GetString("Bar_CutOrder", "Btn_OrderSmalltoBig", "从小到大");
            Btn_OrderBigtoSmall = memInifile.GetString("Bar_CutOrder", "Btn_OrderBigtoSmall", "从大到小");
            Btn_OrderLeastDis = memInifile.GetString("Bar_CutOrder", "Btn_OrderLeastDis", "最短距离");
            Btn_OrderManual = memInifile.GetString("Bar_CutOrder", "Btn_OrderManual", "手动排序");
            //工艺设置
            Btn_Reverse = memInifile.GetString("Bar_CraftSet", "Btn_Reverse", "反向");
            // Craft settings come from section Bar_CraftSet.
            Btn_CutStartPos = memInifile.GetString("Bar_CraftSet", "Btn_CutStartPos", "更改下刀点");
            Btn_KnifeRaise = memInifile.GetString("Bar_CraftSet", "Btn_KnifeRaise", "刀具上升");
            Btn_Cutoff = memInifile.GetString("Bar_CraftSet", "Btn_Cutoff", "切断");
            Btn_RemoveRepetLine = memInifile.GetString("Bar_CraftSet", "Btn_RemoveRepetLine", "去除重复线");
            Btn_Measure = memInifile.GetString("Bar_CraftSet", "Btn_Measure", "测量长度");
            Btn_NonLocus = memInifile.GetString("Bar_CraftSet", "Btn_NonLocus", "非衣片");
            Btn_LineChange = memInifile.GetString("Bar_CraftSet", "Btn_LineChange", "线段变更");
            Btn_InnerToOuter = memInifile.GetString("Bar_CraftSet", "Btn_InnerToOuter", "内圈线转外圈线");
            Btn_OuterToInner = memInifile.GetString("Bar_CraftSet", "Btn_OuterToInner", "外圈线转内圈线");
            Btn_KnifeNotUp = memInifile.GetString("Bar_CraftSet", "Btn_KnifeNotUp", "刀具不上升");
            Btn_ResidualClothCutOff = memInifile.GetString("Bar_CraftSet", "Btn_ResidualClothCutOff", "残留布切断");
            Btn_ClearResidualClothCutOffLines = memInifile.GetString("Bar_CraftSet", "Btn_ClearResidualClothCutOffLines", "清除所有");
            Btn_PathPlanning = memInifile.GetString("Bar_CraftSet", "Btn_PathPlanning", "路径规划");
            //刀口菜单按钮
            Btn_KnifeDepth = memInifile.GetString("Bar_Knife", "Btn_KnifeDepth", "刀口深度");
            // Notch buttons come from section Bar_Knife. Btn_ItoA's default uses the Greek capital
            // lambda Λ as the shape symbol, a character the gb2312 decoding must carry.
            Btn_ItoV = memInifile.GetString("Bar_Knife", "Btn_ItoV", "I转V");
            Btn_ItoRaise = memInifile.GetString("Bar_Knife", "Btn_ItoRaise", "I转凸");
            Btn_ItoHollow = memInifile.GetString("Bar_Knife", "Btn_ItoHollow", "I转凹");
            Btn_ItoHole = memInifile.GetString("Bar_Knife", "Btn_ItoHole", "I转冲孔");
            Btn_HoletoI = memInifile.GetString("Bar_Knife", "Btn_HoletoI", "冲孔转I");
            Btn_VtoI = memInifile.GetString("Bar_Knife", "Btn_VtoI", "V转I");
            Btn_ItoA = memInifile.GetString("Bar_Knife", "Btn_ItoA", "I转Λ");
            Btn_Idepth = memInifile.GetString("Bar_Knife", "Btn_Idepth", "I刀口深度");
            Btn_RecognizeV = memInifile.GetString("Bar_Knife", "Btn_RecognizeV", "V刀口识别");
            //右键菜单选项
            RightBtn_EnterOper = memInifile.GetString("RightBtn", "RightBtn_EnterOper", "确定操作");
            // Context menu texts come from section RightBtn.
            RightBtn_CancelOper = memInifile.GetString("RightBtn", "RightBtn_CancelOper", "取消操作");
            RightBtn_CancelChoose = memInifile.GetString("RightBtn", "RightBtn_CancelChoose", "取消选择");
            RightBtn_AllChoose = memInifile.GetString("RightBtn", "RightBtn_AllChoose", "全部选择");
            RightBtn_InvertChoose = memInifile.GetString("RightBtn", "RightBtn_InvertChoose", "反向选择");
            RightBtn_WholeShow = memInifile.GetString("RightBtn", "RightBtn_WholeShow", "整体查看");
            RightBtn_BedRangeShow = memInifile.GetString("RightBtn", "RightBtn_BedRangeShow", "机床范围");
            RightBtn_Del = memInifile.GetString("RightBtn", "RightBtn_Del", "删除");
            //提示信息
            //插入点（衣片节点处理）
            Info_MeasureSizeStartPos = memInifile.GetString("Info", "Info_MeasureSizeStartPos", "点击鼠标左键确定-起点");
            // Every prompt from here down to the measuring labels comes from section Info. Fold
            // prompts are read before rotation prompts here, unlike the declaration order, which
            // has no effect because each key is looked up on its own.
            Info_MeasureSizeEndPos = memInifile.GetString("Info", "Info_MeasureSizeEndPos", "点击鼠标左键确定-终点");
            //patternmode
            Info_ManualSort = memInifile.GetString("Info", "Info_ManualSort", "请按照先后顺序选择排序的衣片");
            // The order of the pattern-mode prompts here differs from the order in WriteFile. Only
            // the section and key names need to agree between the two methods.
            Info_ManualSortOkCancel = memInifile.GetString("Info", "Info_ManualSortOkCancel", "请选择好衣片后按Enter键确认操作或右键选择确认操作");
            Info_TransPiece = memInifile.GetString("Info", "Info_TransPiece", "直接拖动需要移动的衣片（按下Ctrl可以多选移动）");
            Info_TransStartPos = memInifile.GetString("Info", "Info_TransStartPos", "请指定移动基点");
            Info_TransEndPos = memInifile.GetString("Info", "Info_TransEndPos", "请指定移动目标点");
            Info_FoldStartPos = memInifile.GetString("Info", "Info_FoldStartPos", "请指定镜面一端");
            Info_FoldEndPos = memInifile.GetString("Info", "Info_FoldEndPos", "请指定镜面另一端");
            Info_RotateCenterPos = memInifile.GetString("Info", "Info_RotateCenterPos", "请指定基点");
            Info_RotateFirPos = memInifile.GetString("Info", "Info_RotateFirPos", "请指定旋转起始点或旋转角度");
            Info_RotateSecPos = memInifile.GetString("Info", "Info_RotateSecPos", "请指定旋转目的点");
            Info_ChangePiece = memInifile.GetString("Info", "Info_ChangePiece", "请选择变更线段所在的衣片");
            Info_ChangeFirPos = memInifile.GetString("Info", "Info_ChangeFirPos", "请指定变更线段的起点");
            Info_ChangeSecPos = memInifile.GetString("Info", "Info_ChangeSecPos", "请指定变更线段的终点");
            Info_ChangeThiPos = memInifile.GetString("Info", "Info_ChangeThiPos", "请指定变更线段的中间点");
            Info_ChangeToNum = memInifile.GetString("Info", "Info_ChangeToNum", "请指定接受变更线段的衣片");
            //partmode
            Info_PutIn_AddNewPunch_ChoosePiece = memInifile.GetString("Info", "Info_PutIn_AddNewPunch_ChoosePiece", "请选择一个裁片");
            // Several prompts share a default, such as 请选择一个裁片 for choosing a piece or 请选择裁片
            // across the part-mode keys. Each remains a separate key and field.
            Info_PutIn_AddNewPunch_Location = memInifile.GetString("Info", "Info_PutIn_AddNewPunch_Location", "请在需要添加冲孔的地方点击鼠标左键即可");
            Info_PutIn_DelPunch_ChoosePiece = memInifile.GetString("Info", "Info_PutIn_DelPunch_ChoosePiece", "请选择一个裁片");
            Info_PutIn_DelPunch_ChoosePunch = memInifile.GetString("Info", "Info_PutIn_DelPunch_ChoosePunch", "选择冲孔，并按下Delete键删除");
            Info_PutIn_DelI_ChoosePiece = memInifile.GetString("Info", "Info_PutIn_DelI_ChoosePiece", "请选择一个裁片");
            Info_PutIn_DelI_ChoosePunch = memInifile.GetString("Info", "Info_PutIn_DelI_ChoosePunch", "选择剪口，并按下Delete键删除");
            Info_PartMode_PartSort_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_PartSort_ChoosePiece", "请选择裁片");
            Info_PartMode_PartSort_ChoosePart = memInifile.GetString("Info", "Info_PartMode_PartSort_ChoosePart", "请按切割顺序依次选择段");
            Info_PartMode_TarChaiFen_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_TarChaiFen_ChoosePiece", "请选择裁片");
            Info_PartMode_TarChaiFen_ChoosePart = memInifile.GetString("Info", "Info_PartMode_TarChaiFen_ChoosePart", "请选择需要拆分的段");
            Info_PartMode_TarChaiFen_ChoosePosS = memInifile.GetString("Info", "Info_PartMode_TarChaiFen_ChoosePosS", "请选择起点");
            Info_PartMode_ChaiFen_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_ChaiFen_ChoosePiece", "请选择裁片");
            Info_PartMode_ChaiFen_ChoosePart = memInifile.GetString("Info", "Info_PartMode_ChaiFen_ChoosePart", "请选择需要拆分的段");
            Info_PartMode_ChaiFen_ChoosePosS = memInifile.GetString("Info", "Info_PartMode_ChaiFen_ChoosePosS", "请选择起点");
            Info_PartMode_ChaiFen_ChoosePosE = memInifile.GetString("Info", "Info_PartMode_ChaiFen_ChoosePosE", "请选择终点");
            Info_PartMode_ZhongFen_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_ZhongFen_ChoosePiece", "请选择裁片");
            Info_PartMode_ZhongFen_ChoosePart = memInifile.GetString("Info", "Info_PartMode_ZhongFen_ChoosePart", "请选择需要拆分的段");
            Info_PartMode_ZhongFen_ChoosePosS = memInifile.GetString("Info", "Info_PartMode_ZhongFen_ChoosePosS", "请选择起点");
            Info_PartMode_ZhongFen_ChoosePosE = memInifile.GetString("Info", "Info_PartMode_ZhongFen_ChoosePosE", "请选择终点");
            Info_PartMode_HeBing_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_HeBing_ChoosePiece", "请选择裁片");
            Info_PartMode_HeBing_ChooseFirPart = memInifile.GetString("Info", "Info_PartMode_HeBing_ChooseFirPart", "请选择第一个段");
            Info_PartMode_HeBing_ChooseSecPart = memInifile.GetString("Info", "Info_PartMode_HeBing_ChooseSecPart", "请选择第二个段");
            Info_PutIn_Del_ChoosePiece = memInifile.GetString("Info", "Info_PutIn_Del_ChoosePiece", "请选择裁片");
            Info_PutIn_Del_Element = memInifile.GetString("Info", "Info_PutIn_Del_Element", "请选择需要删除的部分，按下Del键即可删除");
            Info_PartMode_ChangeLine_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_ChangeLine_ChoosePiece", "请选择裁片");
            Info_PartMode_ChangeLine_ChooseFirPart = memInifile.GetString("Info", "Info_PartMode_ChangeLine_ChooseFirPart", "请选择段");
            Info_PartMode_ChangeLine_ChooseNewPiece = memInifile.GetString("Info", "Info_PartMode_ChangeLine_ChooseNewPiece", "请选择新的裁片");
            Info_PartMode_FanXiang_ChoosePiece = memInifile.GetString("Info", "Info_PartMode_FanXiang_ChoosePiece", "请选择裁片");
            Info_PartMode_FanXiang_ChoosePart = memInifile.GetString("Info", "Info_PartMode_FanXiang_ChoosePart", "请选择需要反向的段");
            // Path planning prompts ask for the start, end and middle point of the new segment,
            // then for its cutting order or for deselecting segments.
            Info_PathPlanningPiece = memInifile.GetString("Info", "Info_PathPlanningPiece", "请选择路径规划所在的衣片");
            Info_PathPlanningFirPos = memInifile.GetString("Info", "Info_PathPlanningFirPos", "请指定路径规划的新段的起点");
            Info_PathPlanningSecPos = memInifile.GetString("Info", "Info_PathPlanningSecPos", "请指定路径规划的新段的终点");
            Info_PathPlanningThiPos = memInifile.GetString("Info", "Info_PathPlanningThiPos", "请指定路径规划的新段的中间点");
            Info_PathPlanningOkCancel = memInifile.GetString("Info", "Info_PathPlanningOkCancel", "请选择好后输入新段的裁剪顺序或解除已选择的段");
            Info_ChangeStartPosPiece = memInifile.GetString("Info", "Info_ChangeStartPosPiece", "请选择更改下刀点的衣片");
            Info_ChangeStartPosPoint = memInifile.GetString("Info", "Info_ChangeStartPosPoint", "请指定新的下刀点");
            Info_ReversePiece = memInifile.GetString("Info", "Info_ReversePiece", "请选择反向的衣片");
            Info_ReversePoint = memInifile.GetString("Info", "Info_ReversePoint", "请指定点");
            Info_ConversePiece = memInifile.GetString("Info", "Info_ConversePiece", "请选择转换的衣片");
            Info_ConverseSelectPos = memInifile.GetString("Info", "Info_ConverseSelectPos", "请选择衣片上的一点");
            Info_DeleteRepeatAreaFirstPiece = memInifile.GetString("Info", "Info_DeleteRepeatAreaFirstPiece", "请选择第一个裁片");
            Info_DeleteRepeatAreaSecondPiece = memInifile.GetString("Info", "Info_DeleteRepeatAreaSecondPiece", "请选择第二个裁片");
            Info_PutIn_DelPiece = memInifile.GetString("Info", "Info_PutIn_DelPiece", "点击选择衣片后按下“Delete”键即可删除");
            //测量控件相应信息
            MeasureLen = memInifile.GetString("Ctrl", "MeasureLen", "长度");
            // Measurement labels come from section Ctrl.
            MeasureLenX = memInifile.GetString("Ctrl", "MeasureLenX", "X方向");
            MeasureLenY = memInifile.GetString("Ctrl", "MeasureLenY", "Y方向");
            //ColorChooseForm
            ColorChooseForm_Caption = memInifile.GetString("Color", "ColorChooseForm_Caption", "颜色");
            // Colour form caption, buttons and list label come from section Color, followed by the
            // element names in the same section.
            ColorChooseForm_Exit = memInifile.GetString("Color", "ColorChooseForm_Exit", "退出");
            ColorChooseForm_Save = memInifile.GetString("Color", "ColorChooseForm_Save", "保存");
            ColorChooseForm_ColorList = memInifile.GetString("Color", "ColorChooseForm_ColorList", "颜色列表");
            PenColor_BackGroundColor = memInifile.GetString("Color", "PenColor_BackGroundColor", "背景色");
            PenColor_OneMeter = memInifile.GetString("Color", "PenColor_OneMeter", "一米行");
            PenColor_CutBed = memInifile.GetString("Color", "PenColor_CutBed", "裁床");
            //衣片上每条路径编号（结合衣片编号使用）
            PenColor_NonChoosed = memInifile.GetString("Color", "PenColor_NonChoosed", "可以选择");
            //选中的衣片图形
            PenColor_Choosed = memInifile.GetString("Color", "PenColor_Choosed", "衣片选中");
            // Element names, e.g. same piece number, piece number, after tracking, cut start, tool
            // up and tool down, cut-off, selection box, X and Y division lines.
            PenColor_SameSerialNum = memInifile.GetString("Color", "PenColor_SameSerialNum", "相同衣片号");
            //相应的衣片编号
            PenColor_SerialNum = memInifile.GetString("Color", "PenColor_SerialNum", "衣片编号");
            PenColor_FollowAfter = memInifile.GetString("Color", "PenColor_FollowAfter", "跟踪传送量之后");
            PenColor_CutBeginPos = memInifile.GetString("Color", "PenColor_CutBeginPos", "开切点");
            PenColor_RaiseCutPos = memInifile.GetString("Color", "PenColor_RaiseCutPos", "刀具上升");
            PenColor_DisRaiseCutPos = memInifile.GetString("Color", "PenColor_DisRaiseCutPos", "刀具下降");
            PenColor_CutDown = memInifile.GetString("Color", "PenColor_CutDown", "切断");
            PenColor_LineCutOff = memInifile.GetString("Color", "PenColor_LineCutOff", "");
            PenColor_LineRectCutOff = memInifile.GetString("Color", "PenColor_LineRectCutOff", "选择框");
            PenColor_XCutOffRule = memInifile.GetString("Color", "PenColor_XCutOffRule", "X方向分割线");
            PenColor_YCutOffRule = memInifile.GetString("Color", "PenColor_YCutOffRule", "Y方向分割线");
            PenColor_Cutting = memInifile.GetString("Color", "PenColor_Cutting", "切割中");
            PenColor_Label = memInifile.GetString("Color", "PenColor_Label", "标签");
            PenColor_CenterPos = memInifile.GetString("Color", "PenColor_CenterPos", "中心点");
            PenColor_BoundBox = memInifile.GetString("Color", "PenColor_BoundBox", "外包矩形");
            PenColor_Mark = memInifile.GetString("Color", "PenColor_Mark", "编号");
            PenColor_NonLocus = memInifile.GetString("Color", "PenColor_NonLocus", "非衣片");
            PenColor_EmptyRunPath = memInifile.GetString("Color", "PenColor_EmptyRunPath", "空路径");
            PenColor_InnerLine = memInifile.GetString("Color", "PenColor_InnerLine", "内圈线");
            PenColor_OuterLine = memInifile.GetString("Color", "PenColor_OuterLine", "外圈线");
            PenColor_Iknife = memInifile.GetString("Color", "PenColor_IKnife", "I刀口");
            // Plain colour names for the choices offered in the colour form.
            PenColor_Black = memInifile.GetString("Color", "PenColor_Black", "黑色");
            PenColor_Green = memInifile.GetString("Color", "PenColor_Green", "绿色");
            PenColor_Blue = memInifile.GetString("Color", "PenColor_Blue", "蓝色");
            PenColor_Yellow = memInifile.GetString("Color", "PenColor_Yellow", "黄色");
            PenColor_DarkRed = memInifile.GetString("Color", "PenColor_DarkRed", "深红色");
            PenColor_White = memInifile.GetString("Color", "PenColor_White", "白色");
            PenColor_SteelBlue = memInifile.GetString("Color", "PenColor_SteelBlue", "钢青色");
            PenColor_Turquoise = memInifile.GetString("Color", "PenColor_Turquoise", "青绿色");
            PenColor_Pink = memInifile.GetString("Color", "PenColor_Pink", "粉红色");
            PenColor_LightGreen = memInifile.GetString("Color", "PenColor_LightGreen", "浅绿色");
            PenColor_Orange = memInifile.GetString("Color", "PenColor_Orange", "橙色");
            PenColor_Red = memInifile.GetString("Color", "PenColor_Red", "红色");
            PenColor_YellowGreen = memInifile.GetString("Color", "PenColor_YellowGreen", "黄绿色");
            PenColor_Purple = memInifile.GetString("Color", "PenColor_Purple", "紫色");
            PenColor_DarkBlue = memInifile.GetString("Color", "PenColor_DarkBlue", "深蓝色");
            PenColor_Gray = memInifile.GetString("Color", "PenColor_Gray", "灰色");

            //ReStartSoft
            ReStartSoft = memInifile.GetString("InfoDialog", "ReStartSoft", "重启软件后生效");
            //用户参数设置
            UserPara = memInifile.GetString("UserPara", "UserPara", "用户设置");
            // User parameter names, from section UserPara. The table headings come first, then the
            // cutting table size, notch sizes, offsets, duplicate-line limits and residual cloth
            // cut-off spacing.
            Project = memInifile.GetString("UserPara", "Project", "项目");
            SetValue = memInifile.GetString("UserPara", "SetValue", "设定值");
            Range = memInifile.GetString("UserPara", "Range", "有效范围");
            MacBedLength = memInifile.GetString("UserPara", "MacBedLength", "裁剪台长度");
            MacBedWidth = memInifile.GetString("UserPara", "MacBedWidth", "裁剪台宽度");
            CutWidth = memInifile.GetString("UserPara", "CutWidth", "刀口的宽度");
            CutLength = memInifile.GetString("UserPara", "CutLength", "刀口的长度");
            PtoIOffset = memInifile.GetString("UserPara", "PtoIOffset", "冲孔→I转换的偏移量");
            IDepth = memInifile.GetString("UserPara", "IDepth", "I刀口的深度");
            RepeatCutMinLen = memInifile.GetString("UserPara", "RepeatCutMinLen", "去除重复线的最小长度");
            RepeatCutMaxWidth = memInifile.GetString("UserPara", "RepeatCutMaxWidth", "去除重复线的最大宽度");
            CutOff_XLength = memInifile.GetString("UserPara", "CutOff_XLength", "残留布切断X方向间隔");
            CutOff_YLength = memInifile.GetString("UserPara", "CutOff_YLength", "残留布切断Y方向间隔");
            Extra_XLength = memInifile.GetString("UserPara", "Extra_XLength", "残留布切断X方向额外的补充距离");
            Extra_YLength = memInifile.GetString("UserPara", "Extra_YLength", "残留布切断Y方向额外的补充距离");
            // The key is CutOff_MinLength while the field is CutOff_MinLenth. WriteFile uses the
            // same key, so that spelling is what a language file has to contain.
            CutOff_MinLenth = memInifile.GetString("UserPara", "CutOff_MinLength", "残留布切断线的最小长度");
            OverLapValue = memInifile.GetString("UserPara", "OverLapValue", "重叠检测冗余量");
            IsOverlapDo = memInifile.GetString("UserPara", "IsOverlapDo", "是否执行重叠检测");
            // DataUnit's default names the CAD vendor rather than a unit. The four DataUnit texts
            // below name the unit sizes themselves.
            DataUnit = memInifile.GetString("UserPara", "DataUnit", "CAD厂商");
            Yes = memInifile.GetString("UserPara", "Yes", "是");
            No = memInifile.GetString("UserPara", "No", "否");
            DataUnit01mm = memInifile.GetString("UserPara", "DataUnit01mm", "0.1mm数据单位");
            DataUnit01inch = memInifile.GetString("UserPara", "DataUnit01inch", "0.1英寸数据单位");
            DataUnit001mm = memInifile.GetString("UserPara", "DataUnit001mm", "0.01mm数据单位");
            DataUnit001inch = memInifile.GetString("UserPara", "DataUnit001inch", "0.01英寸数据单位");
            ValidValue = memInifile.GetString("UserPara", "ValidValue", "请输入一个有效数值");
            // The move distance label comes from section Panel_Move.
            Lb_MoveDis = memInifile.GetString("Panel_Move", "Lb_MoveDis", "平移距离:");
            Btn_Confirm = memInifile.GetString("IKifeDepth", "Btn_Confirm", "确认");
            //I刀口深度
            IKifeDepth = memInifile.GetString("IKifeDepth", "IKifeDepth", "I刀口深度");
            IKifeDepthInput = memInifile.GetString("IKifeDepth", "IKifeDepthInput", "请输入I刀口的深度（1-10mm）");
            Depth = memInifile.GetString("IKifeDepth", "Depth", "深度=");
            DepthValidValue = memInifile.GetString("IKifeDepth", "DepthValidValue", "请输入0-10范围内的数！");
            //ManualPathPlanning
            ManualPathPlanning = memInifile.GetString("ManualPathPlanning", "ManualPathPlanning", "手动路径规划");
            // Manual path planning texts come from section ManualPathPlanning. ManualClose has the
            // same default as CloseManually in section MessageBox, but the two are separate keys.
            ContainSegment = memInifile.GetString("ManualPathPlanning", "ContainSegment", "本衣片中已经包含的段数");
            CropSequenceInput = memInifile.GetString("ManualPathPlanning", "CropSequenceInput", "请输入新段的裁剪顺序");
            Deselect = memInifile.GetString("ManualPathPlanning", "Deselect", "解除选择");
            CropSequenceFirstInput = memInifile.GetString("ManualPathPlanning", "CropSequenceFirstInput", "请先输入新段的裁剪顺序！");
            FollowTips = memInifile.GetString("ManualPathPlanning", "FollowTips", "请按提示信息操作");
            ManualClose = memInifile.GetString("ManualPathPlanning", "ManualClose", "请手动关闭对话框");
            //V刀口识别
            RecognizeV = memInifile.GetString("RecognizeV", "RecognizeV", "V刀口参数设置");
            // From VWidth onward the defaults in section RecognizeV are English words, while
            // RecognizeV's own default is Chinese.
            VWidth = memInifile.GetString("RecognizeV", "VWidth", "V knife width");
            VDepth = memInifile.GetString("RecognizeV", "VDepth", "V knife depth");
            MaxValue = memInifile.GetString("RecognizeV", "MaxValue", "Max Value");
            MinValue = memInifile.GetString("RecognizeV", "MinValue", "Min Value");
            RecommendValue = memInifile.GetString("RecognizeV", "RecommendValue", "Recommend Value");
            //messagebox
            //--控件信息
            //请选择裁片
            SelectPiece = memInifile.GetString("MessageBox", "SelectPiece", "请选择一个衣片");
            //请重新选择起点
            SelectStartPos = memInifile.GetString("MessageBox", "SelectStartPos", "请选择起点");
            //并且选择起点和终点
            ReselectStartEndPos = memInifile.GetString("MessageBox", "ReselectStartEndPos", "请重新选择起点和终点");
            //请选择起点终点和中间点
            ReselectStartEndMiddlePos = memInifile.GetString("MessageBox", "ReselectStartEndMiddlePos", "请重新选择起点、终点和中间点");
            //重新选择接受线段变更的裁片
            ReselectRecieveChangeLinePiece = memInifile.GetString("MessageBox", "ReselectRecieveChangeLinePiece", "请选择接受线段变更的衣片");
            //当前操作无意义
            OperationMeaningless = memInifile.GetString("MessageBox", "OperationMeaningless", "此操作无意义");
            //请重新选择一个点
            ReselectPos = memInifile.GetString("MessageBox", "ReselectPos", "请重新选择一个点");
            //请手动关闭对话框
            CloseManually = memInifile.GetString("MessageBox", "CloseManually", "请手动关闭对话框");
            //--对话窗口信息
            //请先清除残留布切断线，再进行排样操作
            ClearResidualCloth = memInifile.GetString("MessageBox", "ClearResidualCloth", "请先清除残留布切断线，再执行本操作");
            //--是否继续排样
            DetectingOverlap = memInifile.GetString("MessageBox", "DetectingOverlap", "检测到衣片有重叠，确认继续本操作？");
            //--排料图中存在超过一米行的衣片，请先对其进行线段变更
            AdjustParameterPoleToIOffset = memInifile.GetString("MessageBox", "AdjustParameterPoleToIOffset", "未能全部转换成I刀口！请尝试调整参数:冲孔→I转换的偏移量！");
            // PromptChangeLine's default asks the user to change lines of pieces longer than the
            // cutting table. AdjustParameterPoleToIOffset, just before it, asks for a smaller
            // punch-to-I offset.
            PromptChangeLine = memInifile.GetString("MessageBox", "PromptChangeLine", "排料图中存在长度超过裁剪台长度的衣片，请对其进行线段变更");
            //--是否改变当前片所有线反向
            ChangeDerectionSelectedPart = memInifile.GetString("MessageBox", "ChangeDerectionSelectedPart", "当前选择的衣片中存在多段，是否只改变当前选中的段的方向？\r\r如果选择【是】仅对该段反向\r如果选择【否】整个衣片反向\r如果选择【取消】则不做处理");
            //--已经添加残留布
            AddResidualLines = memInifile.GetString("MessageBox", "AddResidualLines", "已经添加残留布");
            //--没有刀口无法进行模拟
            CannotMoNi = memInifile.GetString("MessageBox", "CannotMoNi", "没有刀口无法进行模拟");
            //--线段变更完成
            ChangeLineOver = memInifile.GetString("MessageBox", "ChangeLineOver", "线段变更完成");
            //--完成修改下刀点
            ChangeStartPosOver = memInifile.GetString("MessageBox", "ChangeStartPosOver", "完成修改下刀点");
            //--已经删除残留布
            ClearResidualLines = memInifile.GetString("MessageBox", "ClearResidualLines", "已经删除残留布");
            //--已经删除所有冲孔
            DelPoles = memInifile.GetString("MessageBox", "DelPoles", "已经删除所有冲孔");
            //--已经完成水平对折
            FoldX = memInifile.GetString("MessageBox", "FoldX", "已经完成垂直对折");
            //--已经完成水平对折
            FoldY = memInifile.GetString("MessageBox", "FoldY", "已经完成水平对折");
            //--已经旋转180度
            Rotate180 = memInifile.GetString("MessageBox", "Rotate180", "已经旋转180°");
            //--已经旋转90度
            Rotate90 = memInifile.GetString("MessageBox", "Rotate90", "已经旋转90°");
            //--保存成功
            SaveSuccessfully = memInifile.GetString("MessageBox", "SaveSuccessfully", "保存成功");
            //--是否保存该文件？
            IsSaveFile = memInifile.GetString("MessageBox", "IsSaveFile", "是否保存文件");
            //--请打开MARK文件
            OpenMarkFile = memInifile.GetString("MessageBox", "OpenMarkFile", "打开Mark文件");
            //--文件格式错误
            FileFormatError = memInifile.GetString("MessageBox", "FileFormatError", "文件格式错误");
            //--请检查是否丢失了第几片衣片
            LostPiece = memInifile.GetString("MessageBox", "LostPiece", "请检查是否丢失环");
            //--请检查是否丢失了第几片裁片的第N个数据
            LostPieceData = memInifile.GetString("MessageBox", "LostPieceData", "请检查是否丢失环的部分数据");
            //--文件中的数据单位与用户参数设置的数据单位不一致，选择文件数据单位？
            DataUnitInconsistent = memInifile.GetString("MessageBox", "DataUnitInconsistent", "文件中的数据单位与用户参数设置的数据单位不一致，选择文件数据单位？");
            //--文件数据单位选择
            DataUnitChoose = memInifile.GetString("MessageBox", "DataUnitChoose", "数据单位选择");
            // Default text says the selected pieces do not meet the duplicate-line removal
            // conditions and points to the user parameters.
            DeleteRepeatLine = memInifile.GetString("MessageBox", "DeleteRepeatLine", "所选衣片不符合去除重复线条件，请在用户参数处设置相应的参数");

            // The default matches the trailing text on the field's declaration: removing duplicate
            // lines may leave pieces longer than the cutting table.
            LengthTooLong = memInifile.GetString("MessageBox", "LengthTooLong", "去除重复线后可能会出现衣片长度大于裁剪台长度不适合裁剪，请确认裁剪台长度或先对衣片进行线段变更");
            // Caption for choosing the reverse target, the last MessageBox key read.
            ReverseChoose = memInifile.GetString("MessageBox", "ReverseChoose", "反向对象选择");
            //Lab
            Lab_XYLength = memInifile.GetString("Lab", "Lab_XYLength", "长宽:");
            // The Lab texts are the last fields ReadFile assigns.
            Lab_TotalNum = memInifile.GetString("Lab", "Lab_TotalNum", "衣片数目");
            #endregion
        }

        ///<summary>
        ///向文件中写入当前界面的字体内容
        ///</summary>
        public static void WriteFile()
        {
            // Makes sure the folder and file exist before saving. Path may have been moved by
            // Init, so the texts in memory go to whichever language file Init last selected;
            // Init(LanguageType.English) followed directly by WriteFile puts the Chinese texts
            // read earlier into engMark.ini.
            CreatPath();
            // Nothing is loaded from Path before the writes, so this object holds only the pairs
            // that the WriteValue calls below put into it.
            MemIniFile memInifile = new MemIniFile();

            #region

            // Section New is written first, with the same section and key names ReadFile reads, so
            // a file saved here can be read back into the same fields.
            memInifile.WriteValue("New", "New_MainForm_gp_PieceRotate", New_MainForm_gp_PieceRotate);
            memInifile.WriteValue("New", "New_ShowMsg_DealData_Caption", New_ShowMsg_DealData_Caption);
            memInifile.WriteValue("New", "New_ShowMsg_DealData_lb_Name", New_ShowMsg_DealData_lb_Name);
            memInifile.WriteValue("New", "New_ShowMsg_DealData_lb_JinDu", New_ShowMsg_DealData_lb_JinDu);
            memInifile.WriteValue("New", "New_ShowMsg_DealData_btn_OK", New_ShowMsg_DealData_btn_OK);

            // Object level names, display toggles and the first action labels.
            memInifile.WriteValue("New", "New_FileName", New_FileName);
            memInifile.WriteValue("New", "New_btn_Piece", New_btn_Piece);
            memInifile.WriteValue("New", "New_btn_Part", New_btn_Part);
            memInifile.WriteValue("New", "New_btn_Point", New_btn_Point);
            memInifile.WriteValue("New", "New_btn_I", New_btn_I);
            memInifile.WriteValue("New", "New_btn_Punch", New_btn_Punch);
            memInifile.WriteValue("New", "New_btn_Whole", New_btn_Whole);
            memInifile.WriteValue("New", "New_btn_BoundingBoxShow", New_btn_BoundingBoxShow);
            memInifile.WriteValue("New", "New_btn_EmptyRunShow", New_btn_EmptyRunShow);
            memInifile.WriteValue("New", "New_btn_ArrowsShow", New_btn_ArrowsShow);
            memInifile.WriteValue("New", "New_btn_AllStartPos", New_btn_AllStartPos);
            memInifile.WriteValue("New", "New_btn_Auto", New_btn_Auto);
            memInifile.WriteValue("New", "New_btn_QuChong", New_btn_QuChong);
            memInifile.WriteValue("New", "New_btn_QuChong_HeBing", New_btn_QuChong_HeBing);
            memInifile.WriteValue("New", "New_btn_NeiBuXian", New_btn_NeiBuXian);
            memInifile.WriteValue("New", "New_btn_Part_HeBing_AllAuto", New_btn_Part_HeBing_AllAuto);
            memInifile.WriteValue("New", "New_btn_DeleteLocus", New_btn_DeleteLocus);
            memInifile.WriteValue("New", "New_btn_DeletePole", New_btn_DeletePole);
            memInifile.WriteValue("New", "New_btn_Copy_Right", New_btn_Copy_Right);
            memInifile.WriteValue("New", "New_btn_Copy_Up", New_btn_Copy_Up);
            memInifile.WriteValue("New", "New_btn_AutoYouHua", New_btn_AutoYouHua);
            memInifile.WriteValue("New", "New_btn_ChooseFan", New_btn_ChooseFan);
            memInifile.WriteValue("New", "New_btn_ChooseAll", New_btn_ChooseAll);
            memInifile.WriteValue("New", "New_btn_P_Shun", New_btn_P_Shun);
            memInifile.WriteValue("New", "New_btn_P_Ni", New_btn_P_Ni);
            // The help texts are passed as the in-memory strings, line breaks included. How they
            // appear in the file is up to MemIniFile.WriteValue.
            memInifile.WriteValue("New", "New_lb_TiShi", New_lb_TiShi);
            memInifile.WriteValue("New", "New_lb_TiShi_Whole", New_lb_TiShi_Whole);
            memInifile.WriteValue("New", "New_lb_TiShi_Piece", New_lb_TiShi_Piece);
            memInifile.WriteValue("New", "New_lb_TiShi_PartLine", New_lb_TiShi_PartLine);
            memInifile.WriteValue("New", "New_lb_TiShi_Point", New_lb_TiShi_Point);
            memInifile.WriteValue("New", "New_lb_TiShi_I_Knife", New_lb_TiShi_I_Knife);
            memInifile.WriteValue("New", "New_lb_TiShi_Pole_Knife", New_lb_TiShi_Pole_Knife);
            memInifile.WriteValue("New", "New_lb_TiShi_default", New_lb_TiShi_default);
            // Segment, point, notch and punch action labels, then the drawing and copy labels.
            memInifile.WriteValue("New", "New_btn_Part_ChangeLine", New_btn_Part_ChangeLine);
            memInifile.WriteValue("New", "New_btn_Part_ChaiFen", New_btn_Part_ChaiFen);
            memInifile.WriteValue("New", "New_btn_Part_HeBing", New_btn_Part_HeBing);
            memInifile.WriteValue("New", "New_btn_Part_FenXiang", New_btn_Part_FenXiang);
            memInifile.WriteValue("New", "New_btn_Part_Del", New_btn_Part_Del);
            memInifile.WriteValue("New", "New_btn_Part_ManualSort", New_btn_Part_ManualSort);
            memInifile.WriteValue("New", "New_btn_Part_TarChaiFen", New_btn_Part_TarChaiFen);
            memInifile.WriteValue("New", "New_btn_Point_Insert", New_btn_Point_Insert);
            memInifile.WriteValue("New", "New_btn_Point_Del", New_btn_Point_Del);
            memInifile.WriteValue("New", "New_btn_I_Del", New_btn_I_Del);
            memInifile.WriteValue("New", "New_btn_I_TO_V", New_btn_I_TO_V);
            memInifile.WriteValue("New", "New_btn_I_New", New_btn_I_New);
            memInifile.WriteValue("New", "New_btn_Punch_Del", New_btn_Punch_Del);
            memInifile.WriteValue("New", "New_btn_Punch_New", New_btn_Punch_New);
            memInifile.WriteValue("New", "New_btn_Punch_DelAll", New_btn_Punch_DelAll);
            memInifile.WriteValue("New", "New_btn_Yuan", New_btn_Yuan);
            memInifile.WriteValue("New", "New_btn_Rect", New_btn_Rect);
            memInifile.WriteValue("New", "New_btn_DaoJiaoRect", New_btn_DaoJiaoRect);
            memInifile.WriteValue("New", "New_btn_Excel", New_btn_Excel);
            memInifile.WriteValue("New", "New_gb_WholeRotate", New_gb_WholeRotate);
            memInifile.WriteValue("New", "New_gb_Draw", New_gb_Draw);
            memInifile.WriteValue("New", "New_lb_CopyDis", New_lb_CopyDis);
            // Mode texts are written in declaration order, with New_Mode21 right after New_Mode3.
            memInifile.WriteValue("New", "New_Mode1", New_Mode1);
            memInifile.WriteValue("New", "New_Mode2", New_Mode2);
            memInifile.WriteValue("New", "New_Mode3", New_Mode3);
            memInifile.WriteValue("New", "New_Mode21", New_Mode21);
            memInifile.WriteValue("New", "New_Mode4", New_Mode4);
            memInifile.WriteValue("New", "New_Mode5", New_Mode5);
            memInifile.WriteValue("New", "New_Mode6", New_Mode6);
            memInifile.WriteValue("New", "New_Mode7", New_Mode7);
            memInifile.WriteValue("New", "New_Mode8", New_Mode8);
            memInifile.WriteValue("New", "New_Mode9", New_Mode9);
            memInifile.WriteValue("New", "New_Mode10", New_Mode10);
            memInifile.WriteValue("New", "New_Mode11", New_Mode11);
            memInifile.WriteValue("New", "New_Mode12", New_Mode12);
            memInifile.WriteValue("New", "New_Mode13", New_Mode13);
            memInifile.WriteValue("New", "New_Mode14", New_Mode14);
            memInifile.WriteValue("New", "New_Mode15", New_Mode15);
            memInifile.WriteValue("New", "New_Mode16", New_Mode16);
            memInifile.WriteValue("New", "New_Mode17", New_Mode17);
            memInifile.WriteValue("New", "New_Mode18", New_Mode18);
            memInifile.WriteValue("New", "New_Mode19", New_Mode19);
            memInifile.WriteValue("New", "New_Mode20", New_Mode20);
            memInifile.WriteValue("New", "New_Text2", New_Text2);
            memInifile.WriteValue("New", "New_lb_CanChoose2", New_lb_CanChoose2);
            memInifile.WriteValue("New", "New_lb_Iknife", New_lb_Iknife);
            // Chamfered rectangle dialog texts; the table, rectangle and circle blocks follow.
            memInifile.WriteValue("New", "New_DrawDJRect_Caption", New_DrawDJRect_Caption);
            memInifile.WriteValue("New", "New_DrawDJRect_lb_len", New_DrawDJRect_lb_len);
            memInifile.WriteValue("New", "New_DrawDJRect_lb_width", New_DrawDJRect_lb_width);
            memInifile.WriteValue("New", "New_DrawDJRect_lb_r", New_DrawDJRect_lb_r);
            memInifile.WriteValue("New", "New_DrawDJRect_btn_Cancle", New_DrawDJRect_btn_Cancle);
            memInifile.WriteValue("New", "New_DrawDJRect_btn_OK", New_DrawDJRect_btn_OK);

            // Table dialog texts.
            memInifile.WriteValue("New", "New_Excel_Caption", New_Excel_Caption);
            memInifile.WriteValue("New", "New_Excel_lb_Row", New_Excel_lb_Row);
            memInifile.WriteValue("New", "New_Excel_lb_Lie", New_Excel_lb_Lie);
            memInifile.WriteValue("New", "New_Excel_lb_Width", New_Excel_lb_Width);
            memInifile.WriteValue("New", "New_Excel_lb_Height", New_Excel_lb_Height);
            memInifile.WriteValue("New", "New_Excel_rb_XY", New_Excel_rb_XY);
            memInifile.WriteValue("New", "New_Excel_rb_YX", New_Excel_rb_YX);
            memInifile.WriteValue("New", "New_Excel_btn_Cancle", New_Excel_btn_Cancle);
            memInifile.WriteValue("New", "New_Excel_btn_OK", New_Excel_btn_OK);

            // Rectangle dialog texts.
            memInifile.WriteValue("New", "New_DrawRect_Caption", New_DrawRect_Caption);
            memInifile.WriteValue("New", "New_DrawRect_lb_len", New_DrawRect_lb_len);
            memInifile.WriteValue("New", "New_DrawRect_lb_width", New_DrawRect_lb_width);
            memInifile.WriteValue("New", "New_DrawRect_btn_Cancle", New_DrawRect_btn_Cancle);
            memInifile.WriteValue("New", "New_DrawRect_btn_OK", New_DrawRect_btn_OK);

            // Circle dialog texts.
            memInifile.WriteValue("New", "New_DrawCir_Caption", New_DrawCir_Caption);
            memInifile.WriteValue("New", "New_DrawCir_lb_r", New_DrawCir_lb_r);
            memInifile.WriteValue("New", "New_DrawCir_btn_Cancle", New_DrawCir_btn_Cancle);
            memInifile.WriteValue("New", "New_DrawCir_btn_OK", New_DrawCir_btn_OK);

            // Finish messages and progress prefixes.
            memInifile.WriteValue("New", "New_Msg_RisTooBig", New_Msg_RisTooBig);
            memInifile.WriteValue("New", "New_Msg_sortFinish", New_Msg_sortFinish);
            memInifile.WriteValue("New", "New_Msg_copyFinish", New_Msg_copyFinish);
            memInifile.WriteValue("New", "New_Msg_delFinish", New_Msg_delFinish);
            memInifile.WriteValue("New", "New_Msg_changeFinish", New_Msg_changeFinish);
            memInifile.WriteValue("New", "New_Msg_editFinish", New_Msg_editFinish);
            memInifile.WriteValue("New", "New_Msg_Opring", New_Msg_Opring);
            memInifile.WriteValue("New", "New_Msg_Total", New_Msg_Total);

            // Current-operation texts, then the piece information labels.
            memInifile.WriteValue("New", "New_CurOpr_HeBingPart", New_CurOpr_HeBingPart);
            memInifile.WriteValue("New", "New_CurOpr_sortAuto", New_CurOpr_sortAuto);
            memInifile.WriteValue("New", "New_CurOpr_youHuaPath", New_CurOpr_youHuaPath);
            memInifile.WriteValue("New", "New_CurOpr_ShiBieNeiBuXian", New_CurOpr_ShiBieNeiBuXian);
            memInifile.WriteValue("New", "New_CurOpr_QuChong", New_CurOpr_QuChong);
            memInifile.WriteValue("New", "New_CurOpr_Saveing", New_CurOpr_Saveing);
            memInifile.WriteValue("New", "New_CurOpr_StartPos", New_CurOpr_StartPos);
            memInifile.WriteValue("New", "New_Msg_Index", New_Msg_Index);
            memInifile.WriteValue("New", "New_Msg_LenWidth", New_Msg_LenWidth);
            memInifile.WriteValue("New", "New_Msg_NumOfPos", New_Msg_NumOfPos);
            memInifile.WriteValue("New", "New_Msg_NumOfKnife", New_Msg_NumOfKnife);
            memInifile.WriteValue("New", "New_Msg_NumOfPunch", New_Msg_NumOfPunch);
            // File type names, export caption and folder prompt.
            memInifile.WriteValue("New", "New_Msg_File", New_Msg_File);
            memInifile.WriteValue("New", "New_Msg_ExportJsmgFile", New_Msg_ExportJsmgFile);
            memInifile.WriteValue("New", "New_Msg_AllFile", New_Msg_AllFile);
            memInifile.WriteValue("New", "New_Msg_ChooseFile", New_Msg_ChooseFile);
            // Layout information labels and the calculating text.
            memInifile.WriteValue("New", "New_Msg_Date", New_Msg_Date);
            memInifile.WriteValue("New", "New_Msg_fileName", New_Msg_fileName);
            memInifile.WriteValue("New", "New_Msg_fileLen", New_Msg_fileLen);
            memInifile.WriteValue("New", "New_Msg_fileWidth", New_Msg_fileWidth);
            memInifile.WriteValue("New", "New_Msg_locusNum", New_Msg_locusNum);
            memInifile.WriteValue("New", "New_Msg_fileLiYongLv", New_Msg_fileLiYongLv);
            memInifile.WriteValue("New", "New_Msg_Circle", New_Msg_Circle);
            memInifile.WriteValue("New", "New_Msg_Caling", New_Msg_Caling);
            // Section New ends with the two error messages.
            memInifile.WriteValue("New", "New_DataError", New_DataError);
            memInifile.WriteValue("New", "New_FileTypeError", New_FileTypeError);

            #endregion

            #region

            // The second block writes the fields that ReadFile's second region fills. If ReadFile
            // has not run since start-up, these fields are still null when they are handed to
            // WriteValue.
            memInifile.WriteValue("MainForm", "MainForm_Caption", MainForm_Caption);

            // Tab captions go to section Tab.
            memInifile.WriteValue("Tab", "Tab_Start", Tab_Start);
            memInifile.WriteValue("Tab", "Tab_Craft", Tab_Craft);

            // Menu group captions go to section Bar.
            memInifile.WriteValue("Bar", "Bar_File", Bar_File);
            memInifile.WriteValue("Bar", "Bar_Common", Bar_Common);
            memInifile.WriteValue("Bar", "Bar_ChooseType", Bar_ChooseType);
            memInifile.WriteValue("Bar", "Bar_Transformation", Bar_Transformation);
            memInifile.WriteValue("Bar", "Bar_Show", Bar_Show);
            memInifile.WriteValue("Bar", "Bar_Para", Bar_Para);
            memInifile.WriteValue("Bar", "Bar_CutOrder", Bar_CutOrder);
            memInifile.WriteValue("Bar", "Bar_CraftSet", Bar_CraftSet);
            memInifile.WriteValue("Bar", "Bar_Knife", Bar_Knife);

            // File buttons go to section Bar_File.
            memInifile.WriteValue("Bar_File", "Btn_OpenFile", Btn_OpenFile);
            memInifile.WriteValue("Bar_File", "Btn_OpenTac", Btn_OpenTac);
            memInifile.WriteValue("Bar_File", "Btn_OpenMark", Btn_OpenMark);
            memInifile.WriteValue("Bar_File", "Btn_OpenGBR", Btn_OpenGBR);
            memInifile.WriteValue("Bar_File", "Btn_ExMark", Btn_ExMark);
            memInifile.WriteValue("Bar_File", "Btn_btn_SaveExit", Btn_btn_SaveExit);
            memInifile.WriteValue("Bar_File", "Btn_btn_Exit", Btn_btn_Exit);
            memInifile.WriteValue("Bar_File", "Btn_Back", Btn_Back);
            memInifile.WriteValue("Bar_File", "Btn_Forward", Btn_Forward);

            // Object type buttons go to section Bar_ChooseType.
            memInifile.WriteValue("Bar_ChooseType", "Btn_Piece", Btn_Piece);
            memInifile.WriteValue("Bar_ChooseType", "Btn_Point", Btn_Point);
            memInifile.WriteValue("Bar_ChooseType", "Btn_Line", Btn_Line);
            memInifile.WriteValue("Bar_ChooseType", "Btn_Knife", Btn_Knife);
            memInifile.WriteValue("Bar_ChooseType", "Btn_I_Knife", Btn_I_Knife);
            memInifile.WriteValue("Bar_ChooseType", "Btn_Pole", Btn_Pole);

            // Transformation buttons, including the info view and simulation buttons, go to
            // section Bar_Transformation.
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceTrans", Btn_PieceTrans);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceXFold", Btn_PieceXFold);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceYFold", Btn_PieceYFold);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceAnyFold", Btn_PieceAnyFold);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceRoate90", Btn_PieceRoate90);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceRoate270", Btn_PieceRoate270);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceRoate180", Btn_PieceRoate180);
            memInifile.WriteValue("Bar_Transformation", "Btn_PieceRoateAnyAngle", Btn_PieceRoateAnyAngle);
            memInifile.WriteValue("Bar_Transformation", "Btn_WholeRoate", Btn_WholeRoate);
            memInifile.WriteValue("Bar_Transformation", "Btn_WholeXFold", Btn_WholeXFold);
            memInifile.WriteValue("Bar_Transformation", "Btn_WholeYFold", Btn_WholeYFold);
            memInifile.WriteValue("Bar_Transformation", "Btn_WholeRoate90", Btn_WholeRoate90);
            memInifile.WriteValue("Bar_Transformation", "Btn_WholeRoate180", Btn_WholeRoate180);
            memInifile.WriteValue("Bar_Transformation", "Btn_Show", Btn_Show);
            memInifile.WriteValue("Bar_Transformation", "Btn_MoNi", Btn_MoNi);

            // Display switches go to section Bar_Show.
            memInifile.WriteValue("Bar_Show", "Btn_Choose", Btn_Choose);
            memInifile.WriteValue("Bar_Show", "Btn_CancelChoose", Btn_CancelChoose);
            memInifile.WriteValue("Bar_Show", "Btn_AllChoose", Btn_AllChoose);
            memInifile.WriteValue("Bar_Show", "Btn_InvertChoose", Btn_InvertChoose);
            memInifile.WriteValue("Bar_Show", "Btn_BoundBox", Btn_BoundBox);
            memInifile.WriteValue("Bar_Show", "Btn_MarkNum", Btn_MarkNum);
            memInifile.WriteValue("Bar_Show", "Btn_StartPos", Btn_StartPos);
            memInifile.WriteValue("Bar_Show", "Btn_EmptyRunPath", Btn_EmptyRunPath);
            memInifile.WriteValue("Bar_Show", "Btn_PathArrow", Btn_PathArrow);

            // Parameter buttons go to section Bar_Para.
            memInifile.WriteValue("Bar_Para", "Btn_ColorPara", Btn_ColorPara);
            memInifile.WriteValue("Bar_Para", "Btn_English", Btn_English);
            memInifile.WriteValue("Bar_Para", "Btn_Chinese", Btn_Chinese);
            memInifile.WriteValue("Bar_Para", "Btn_UserPara", Btn_UserPara);
            memInifile.WriteValue("Bar_Para", "Btn_ParaBackup", Btn_ParaBackup);
            memInifile.WriteValue("Bar_Para", "Btn_ChooseLanguage", Btn_ChooseLanguage);
            memInifile.WriteValue("Bar_Para", "Btn_SetExPath", Btn_SetExPath);

            // Cutting order options go to section Bar_CutOrder.
            memInifile.WriteValue("Bar_CutOrder", "Btn_Order", Btn_Order);
            memInifile.WriteValue("Bar_CutOrder", "Btn_OrderSmalltoBig", Btn_OrderSmalltoBig);
            memInifile.WriteValue("Bar_CutOrder", "Btn_OrderBigtoSmall", Btn_OrderBigtoSmall);
            memInifile.WriteValue("Bar_CutOrder", "Btn_OrderLeastDis", Btn_OrderLeastDis);
            memInifile.WriteValue("Bar_CutOrder", "Btn_OrderManual", Btn_OrderManual);

            // Craft settings go to section Bar_CraftSet.
            memInifile.WriteValue("Bar_CraftSet", "Btn_Reverse", Btn_Reverse);
            memInifile.WriteValue("Bar_CraftSet", "Btn_CutStartPos", Btn_CutStartPos);
            memInifile.WriteValue("Bar_CraftSet", "Btn_KnifeRaise", Btn_KnifeRaise);
            memInifile.WriteValue("Bar_CraftSet", "Btn_Cutoff", Btn_Cutoff);
            memInifile.WriteValue("Bar_CraftSet", "Btn_RemoveRepetLine", Btn_RemoveRepetLine);
            memInifile.WriteValue("Bar_CraftSet", "Btn_Measure", Btn_Measure);
            memInifile.WriteValue("Bar_CraftSet", "Btn_NonLocus", Btn_NonLocus);
            memInifile.WriteValue("Bar_CraftSet", "Btn_LineChange", Btn_LineChange);
            memInifile.WriteValue("Bar_CraftSet", "Btn_InnerToOuter", Btn_InnerToOuter);
            memInifile.WriteValue("Bar_CraftSet", "Btn_OuterToInner", Btn_OuterToInner);
            memInifile.WriteValue("Bar_CraftSet", "Btn_KnifeNotUp", Btn_KnifeNotUp);
            memInifile.WriteValue("Bar_CraftSet", "Btn_ResidualClothCutOff", Btn_ResidualClothCutOff);
            memInifile.WriteValue("Bar_CraftSet", "Btn_ClearResidualClothCutOffLines", Btn_ClearResidualClothCutOffLines);
            memInifile.WriteValue("Bar_CraftSet", "Btn_PathPlanning", Btn_PathPlanning);

            // Notch buttons go to section Bar_Knife.
            memInifile.WriteValue("Bar_Knife", "Btn_KnifeDepth", Btn_KnifeDepth);
            memInifile.WriteValue("Bar_Knife", "Btn_ItoV", Btn_ItoV);
            memInifile.WriteValue("Bar_Knife", "Btn_ItoRaise", Btn_ItoRaise);
            memInifile.WriteValue("Bar_Knife", "Btn_ItoHollow", Btn_ItoHollow);
            memInifile.WriteValue("Bar_Knife", "Btn_ItoHole", Btn_ItoHole);
            memInifile.WriteValue("Bar_Knife", "Btn_HoletoI", Btn_HoletoI);
            memInifile.WriteValue("Bar_Knife", "Btn_VtoI", Btn_VtoI);
            memInifile.WriteValue("Bar_Knife", "Btn_ItoA", Btn_ItoA);
            memInifile.WriteValue("Bar_Knife", "Btn_Idepth", Btn_Idepth);
            memInifile.WriteValue("Bar_Knife", "Btn_RecognizeV", Btn_RecognizeV);

            // Context menu texts go to section RightBtn.
            memInifile.WriteValue("RightBtn", "RightBtn_EnterOper", RightBtn_EnterOper);
            memInifile.WriteValue("RightBtn", "RightBtn_CancelOper", RightBtn_CancelOper);
            memInifile.WriteValue("RightBtn", "RightBtn_CancelChoose", RightBtn_CancelChoose);
            memInifile.WriteValue("RightBtn", "RightBtn_AllChoose", RightBtn_AllChoose);
            memInifile.WriteValue("RightBtn", "RightBtn_InvertChoose", RightBtn_InvertChoose);
            memInifile.WriteValue("RightBtn", "RightBtn_WholeShow", RightBtn_WholeShow);
            memInifile.WriteValue("RightBtn", "RightBtn_BedRangeShow", RightBtn_BedRangeShow);
            memInifile.WriteValue("RightBtn", "RightBtn_Del", RightBtn_Del);

            //插入点（衣片节点处理）
            memInifile.WriteValue("Info", "Info_MeasureSizeStartPos", Info_MeasureSizeStartPos);
            // Prompts go to section Info. The call order differs from ReadFile's, but INI lookup
            // is by section and key, so the order does not matter.
            memInifile.WriteValue("Info", "Info_MeasureSizeEndPos", Info_MeasureSizeEndPos);
            //patternmode
            memInifile.WriteValue("Info", "Info_ManualSort", Info_ManualSort);
            // Pattern-mode prompts for sorting, moving, folding, rotating and line change.
            memInifile.WriteValue("Info", "Info_ManualSortOkCancel", Info_ManualSortOkCancel);
            memInifile.WriteValue("Info", "Info_TransPiece", Info_TransPiece);
            memInifile.WriteValue("Info", "Info_TransStartPos", Info_TransStartPos);
            memInifile.WriteValue("Info", "Info_TransEndPos", Info_TransEndPos);
            memInifile.WriteValue("Info", "Info_FoldStartPos", Info_FoldStartPos);
            memInifile.WriteValue("Info", "Info_FoldEndPos", Info_FoldEndPos);
            memInifile.WriteValue("Info", "Info_RotateCenterPos", Info_RotateCenterPos);
            memInifile.WriteValue("Info", "Info_RotateFirPos", Info_RotateFirPos);
            memInifile.WriteValue("Info", "Info_RotateSecPos", Info_RotateSecPos);
            memInifile.WriteValue("Info", "Info_ChangePiece", Info_ChangePiece);
            memInifile.WriteValue("Info", "Info_ChangeFirPos", Info_ChangeFirPos);
            memInifile.WriteValue("Info", "Info_ChangeSecPos", Info_ChangeSecPos);
            memInifile.WriteValue("Info", "Info_ChangeThiPos", Info_ChangeThiPos);
            memInifile.WriteValue("Info", "Info_ChangeToNum", Info_ChangeToNum);
            //PartMode
            memInifile.WriteValue("Info", "Info_PutIn_AddNewPunch_ChoosePiece", Info_PutIn_AddNewPunch_ChoosePiece);
            // Part-mode prompts: adding punches, target-point split, punch and notch deletion,
            // segment sorting, splitting, midpoint insertion, line change, merge, deletion and
            // reversing. The path planning, start point, conversion and duplicate-area prompts
            // follow.
            memInifile.WriteValue("Info", "Info_PutIn_AddNewPunch_Location", Info_PutIn_AddNewPunch_Location);
            memInifile.WriteValue("Info", "Info_PartMode_TarChaiFen_ChoosePiece", Info_PartMode_TarChaiFen_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_TarChaiFen_ChoosePart", Info_PartMode_TarChaiFen_ChoosePart);
            memInifile.WriteValue("Info", "Info_PartMode_TarChaiFen_ChoosePosS", Info_PartMode_TarChaiFen_ChoosePosS);
            memInifile.WriteValue("Info", "Info_PutIn_DelPunch_ChoosePiece", Info_PutIn_DelPunch_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PutIn_DelPunch_ChoosePunch", Info_PutIn_DelPunch_ChoosePunch);
            memInifile.WriteValue("Info", "Info_PutIn_DelI_ChoosePiece", Info_PutIn_DelI_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PutIn_DelI_ChoosePunch", Info_PutIn_DelI_ChoosePunch);
            memInifile.WriteValue("Info", "Info_PartMode_PartSort_ChoosePiece", Info_PartMode_PartSort_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_PartSort_ChoosePart", Info_PartMode_PartSort_ChoosePart);
            memInifile.WriteValue("Info", "Info_PartMode_ChaiFen_ChoosePiece", Info_PartMode_ChaiFen_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_ChaiFen_ChoosePart", Info_PartMode_ChaiFen_ChoosePart);
            memInifile.WriteValue("Info", "Info_PartMode_ChaiFen_ChoosePosS", Info_PartMode_ChaiFen_ChoosePosS);
            memInifile.WriteValue("Info", "Info_PartMode_ChaiFen_ChoosePosE", Info_PartMode_ChaiFen_ChoosePosE);
            memInifile.WriteValue("Info", "Info_PartMode_ZhongFen_ChoosePiece", Info_PartMode_ZhongFen_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_ZhongFen_ChoosePart", Info_PartMode_ZhongFen_ChoosePart);
            memInifile.WriteValue("Info", "Info_PartMode_ZhongFen_ChoosePosS", Info_PartMode_ZhongFen_ChoosePosS);
            memInifile.WriteValue("Info", "Info_PartMode_ZhongFen_ChoosePosE", Info_PartMode_ZhongFen_ChoosePosE);
            memInifile.WriteValue("Info", "Info_PartMode_ChangeLine_ChoosePiece", Info_PartMode_ChangeLine_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_ChangeLine_ChooseFirPart", Info_PartMode_ChangeLine_ChooseFirPart);
            memInifile.WriteValue("Info", "Info_PartMode_ChangeLine_ChooseNewPiece", Info_PartMode_ChangeLine_ChooseNewPiece);
            memInifile.WriteValue("Info", "Info_PartMode_HeBing_ChoosePiece", Info_PartMode_HeBing_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_HeBing_ChooseFirPart", Info_PartMode_HeBing_ChooseFirPart);
            memInifile.WriteValue("Info", "Info_PartMode_HeBing_ChooseSecPart", Info_PartMode_HeBing_ChooseSecPart);
            memInifile.WriteValue("Info", "Info_PutIn_Del_ChoosePiece", Info_PutIn_Del_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PutIn_Del_Element", Info_PutIn_Del_Element);
            memInifile.WriteValue("Info", "Info_PartMode_FanXiang_ChoosePiece", Info_PartMode_FanXiang_ChoosePiece);
            memInifile.WriteValue("Info", "Info_PartMode_FanXiang_ChoosePart", Info_PartMode_FanXiang_ChoosePart);
            memInifile.WriteValue("Info", "Info_PathPlanningPiece", Info_PathPlanningPiece);
            memInifile.WriteValue("Info", "Info_PathPlanningFirPos", Info_PathPlanningFirPos);
            memInifile.WriteValue("Info", "Info_PathPlanningSecPos", Info_PathPlanningSecPos);
            memInifile.WriteValue("Info", "Info_PathPlanningThiPos", Info_PathPlanningThiPos);
            memInifile.WriteValue("Info", "Info_PathPlanningOkCancel", Info_PathPlanningOkCancel);
            memInifile.WriteValue("Info", "Info_ChangeStartPosPiece", Info_ChangeStartPosPiece);
            memInifile.WriteValue("Info", "Info_ChangeStartPosPoint", Info_ChangeStartPosPoint);
            memInifile.WriteValue("Info", "Info_ConversePiece", Info_ConversePiece);
            memInifile.WriteValue("Info", "Info_ConverseSelectPos", Info_ConverseSelectPos);
            memInifile.WriteValue("Info", "Info_ReversePiece", Info_ReversePiece);
            memInifile.WriteValue("Info", "Info_ReversePoint", Info_ReversePoint);
            memInifile.WriteValue("Info", "Info_DeleteRepeatAreaFirstPiece", Info_DeleteRepeatAreaFirstPiece);
            memInifile.WriteValue("Info", "Info_DeleteRepeatAreaSecondPiece", Info_DeleteRepeatAreaSecondPiece);
            memInifile.WriteValue("Info", "Info_PutIn_DelPiece", Info_PutIn_DelPiece);
            //测量控件相应信息
            memInifile.WriteValue("Ctrl", "MeasureLen", MeasureLen);
            // Measurement labels go to section Ctrl.
            memInifile.WriteValue("Ctrl", "MeasureLenX", MeasureLenX);
            memInifile.WriteValue("Ctrl", "MeasureLenY", MeasureLenY);
            //ColorChooseForm
            memInifile.WriteValue("Color", "ColorChooseForm_Caption", ColorChooseForm_Caption);
            // Colour form texts, element names and colour names go to section Color.
            memInifile.WriteValue("Color", "ColorChooseForm_Exit", ColorChooseForm_Exit);
            memInifile.WriteValue("Color", "ColorChooseForm_Save", ColorChooseForm_Save);
            memInifile.WriteValue("Color", "ColorChooseForm_ColorList", ColorChooseForm_ColorList);
            memInifile.WriteValue("Color", "PenColor_BackGroundColor", PenColor_BackGroundColor);
            memInifile.WriteValue("Color", "PenColor_OneMeter", PenColor_OneMeter);
            memInifile.WriteValue("Color", "PenColor_CutBed", PenColor_CutBed);
            memInifile.WriteValue("Color", "PenColor_NonChoosed", PenColor_NonChoosed);
            memInifile.WriteValue("Color", "PenColor_Choosed", PenColor_Choosed);
            memInifile.WriteValue("Color", "PenColor_SameSerialNum", PenColor_SameSerialNum);
            memInifile.WriteValue("Color", "PenColor_SerialNum", PenColor_SerialNum);
            memInifile.WriteValue("Color", "PenColor_FollowAfter", PenColor_FollowAfter);
            memInifile.WriteValue("Color", "PenColor_CutBeginPos", PenColor_CutBeginPos);
            memInifile.WriteValue("Color", "PenColor_RaiseCutPos", PenColor_RaiseCutPos);
            memInifile.WriteValue("Color", "PenColor_DisRaiseCutPos", PenColor_DisRaiseCutPos);
            memInifile.WriteValue("Color", "PenColor_CutDown", PenColor_CutDown);
            memInifile.WriteValue("Color", "PenColor_LineCutOff", PenColor_LineCutOff);
            memInifile.WriteValue("Color", "PenColor_LineRectCutOff", PenColor_LineRectCutOff);
            memInifile.WriteValue("Color", "PenColor_XCutOffRule", PenColor_XCutOffRule);
            memInifile.WriteValue("Color", "PenColor_YCutOffRule", PenColor_YCutOffRule);
            memInifile.WriteValue("Color", "PenColor_Cutting", PenColor_Cutting);
            memInifile.WriteValue("Color", "PenColor_Label", PenColor_Label);
            memInifile.WriteValue("Color", "PenColor_CenterPos", PenColor_CenterPos);
            memInifile.WriteValue("Color", "PenColor_BoundBox", PenColor_BoundBox);
            memInifile.WriteValue("Color", "PenColor_Mark", PenColor_Mark);
            memInifile.WriteValue("Color", "PenColor_NonLocus", PenColor_NonLocus);
            memInifile.WriteValue("Color", "PenColor_EmptyRunPath", PenColor_EmptyRunPath);
            memInifile.WriteValue("Color", "PenColor_InnerLine", PenColor_InnerLine);
            memInifile.WriteValue("Color", "PenColor_OuterLine", PenColor_OuterLine);
            memInifile.WriteValue("Color", "PenColor_Iknife", PenColor_Iknife);
            memInifile.WriteValue("Color", "PenColor_Black", PenColor_Black);
            memInifile.WriteValue("Color", "PenColor_Green", PenColor_Green);
            memInifile.WriteValue("Color", "PenColor_Blue", PenColor_Blue);
            memInifile.WriteValue("Color", "PenColor_Yellow", PenColor_Yellow);
            memInifile.WriteValue("Color", "PenColor_DarkRed", PenColor_DarkRed);
            memInifile.WriteValue("Color", "PenColor_White", PenColor_White);
            memInifile.WriteValue("Color", "PenColor_SteelBlue", PenColor_SteelBlue);
            memInifile.WriteValue("Color", "PenColor_Turquoise", PenColor_Turquoise);
            memInifile.WriteValue("Color", "PenColor_Pink", PenColor_Pink);
            memInifile.WriteValue("Color", "PenColor_LightGreen", PenColor_LightGreen);
            memInifile.WriteValue("Color", "PenColor_Orange", PenColor_Orange);
            memInifile.WriteValue("Color", "PenColor_Red", PenColor_Red);
            memInifile.WriteValue("Color", "PenColor_YellowGreen", PenColor_YellowGreen);
            memInifile.WriteValue("Color", "PenColor_Purple", PenColor_Purple);
            memInifile.WriteValue("Color", "PenColor_DarkBlue", PenColor_DarkBlue);
            memInifile.WriteValue("Color", "PenColor_Gray", PenColor_Gray);

            // ReStartSoft goes to section InfoDialog, where it is the only key.
            memInifile.WriteValue("InfoDialog", "ReStartSoft", ReStartSoft);
            //用户参数设置
            memInifile.WriteValue("UserPara", "UserPara", UserPara);
            // User parameter texts go to section UserPara. Keys equal field names except
            // CutOff_MinLength, whose field is CutOff_MinLenth.
            memInifile.WriteValue("UserPara", "Project", Project);
            memInifile.WriteValue("UserPara", "SetValue", SetValue);
            memInifile.WriteValue("UserPara", "Range", Range);
            memInifile.WriteValue("UserPara", "MacBedLength", MacBedLength);
            memInifile.WriteValue("UserPara", "MacBedWidth", MacBedWidth);
            memInifile.WriteValue("UserPara", "CutWidth", CutWidth);
            memInifile.WriteValue("UserPara", "CutLength", CutLength);
            memInifile.WriteValue("UserPara", "PtoIOffset", PtoIOffset);
            memInifile.WriteValue("UserPara", "IDepth", IDepth);
            memInifile.WriteValue("UserPara", "RepeatCutMinLen", RepeatCutMinLen);
            memInifile.WriteValue("UserPara", "RepeatCutMaxWidth", RepeatCutMaxWidth);
            memInifile.WriteValue("UserPara", "CutOff_XLength", CutOff_XLength);
            memInifile.WriteValue("UserPara", "CutOff_YLength", CutOff_YLength);
            memInifile.WriteValue("UserPara", "Extra_XLength", Extra_XLength);
            memInifile.WriteValue("UserPara", "Extra_YLength", Extra_YLength);
            memInifile.WriteValue("UserPara", "CutOff_MinLength", CutOff_MinLenth);
            memInifile.WriteValue("UserPara", "OverLapValue", OverLapValue);
            memInifile.WriteValue("UserPara", "IsOverlapDo", IsOverlapDo);
            memInifile.WriteValue("UserPara", "DataUnit", DataUnit);
            memInifile.WriteValue("UserPara", "Yes", Yes);
            memInifile.WriteValue("UserPara", "No", No);
            memInifile.WriteValue("UserPara", "DataUnit01mm", DataUnit01mm);
            memInifile.WriteValue("UserPara", "DataUnit01inch", DataUnit01inch);
            memInifile.WriteValue("UserPara", "DataUnit001mm", DataUnit001mm);
            memInifile.WriteValue("UserPara", "DataUnit001inch", DataUnit001inch);
            memInifile.WriteValue("UserPara", "ValidValue", ValidValue);
            // Lb_MoveDis goes to section Panel_Move, the only key there.
            memInifile.WriteValue("Panel_Move", "Lb_MoveDis", Lb_MoveDis);
            // Btn_Confirm goes to section IKifeDepth, the same place ReadFile looks for it.
            memInifile.WriteValue("IKifeDepth", "Btn_Confirm", Btn_Confirm);
            //I刀口深度
            memInifile.WriteValue("IKifeDepth", "IKifeDepth", IKifeDepth);
            memInifile.WriteValue("IKifeDepth", "IKifeDepthInput", IKifeDepthInput);
            memInifile.WriteValue("IKifeDepth", "Depth", Depth);
            memInifile.WriteValue("IKifeDepth", "DepthValidValue", DepthValidValue);
            //ManualPathPlanning
            memInifile.WriteValue("ManualPathPlanning", "ManualPathPlanning", ManualPathPlanning);
            // Manual path planning texts.
            memInifile.WriteValue("ManualPathPlanning", "ContainSegment", ContainSegment);
            memInifile.WriteValue("ManualPathPlanning", "CropSequenceInput", CropSequenceInput);
            memInifile.WriteValue("ManualPathPlanning", "Deselect", Deselect);
            memInifile.WriteValue("ManualPathPlanning", "CropSequenceFirstInput", CropSequenceFirstInput);
            memInifile.WriteValue("ManualPathPlanning", "FollowTips",FollowTips);
            memInifile.WriteValue("ManualPathPlanning", "ManualClose", ManualClose);
            //V刀口识别
            memInifile.WriteValue("RecognizeV", "RecognizeV", RecognizeV);
            // V notch recognition texts.
            memInifile.WriteValue("RecognizeV", "VWidth", VWidth);
            memInifile.WriteValue("RecognizeV", "VDepth", VDepth);
            memInifile.WriteValue("RecognizeV", "MaxValue", MaxValue);
            memInifile.WriteValue("RecognizeV", "MinValue", MinValue);
            memInifile.WriteValue("RecognizeV", "RecommendValue", RecommendValue);
            //messagebox
            //--控件信息
            //请选择裁片
            memInifile.WriteValue("MessageBox", "SelectPiece", SelectPiece);
            //请重新选择起点
            memInifile.WriteValue("MessageBox", "SelectStartPos", SelectStartPos);
            //并且选择起点和终点
            memInifile.WriteValue("MessageBox", "ReselectStartEndPos", ReselectStartEndPos);
            //请选择起点终点和中间点
            memInifile.WriteValue("MessageBox", "ReselectStartEndMiddlePos", ReselectStartEndMiddlePos);
            //重新选择接受线段变更的裁片
            memInifile.WriteValue("MessageBox", "ReselectRecieveChangeLinePiece", ReselectRecieveChangeLinePiece);
            //当前操作无意义
            memInifile.WriteValue("MessageBox", "OperationMeaningless", OperationMeaningless);
            //请重新选择一个点
            memInifile.WriteValue("MessageBox", "ReselectPos", ReselectPos);
            //请手动关闭对话框
            memInifile.WriteValue("MessageBox", "CloseManually", CloseManually);
            //--对话窗口信息
            //请先清除残留布切断线，再进行排样操作
            memInifile.WriteValue("MessageBox", "ClearResidualCloth", ClearResidualCloth);
            //--是否继续排样
            memInifile.WriteValue("MessageBox", "DetectingOverlap", DetectingOverlap);
            //--排料图中存在超过一米行的衣片，请先对其进行线段变更
            memInifile.WriteValue("MessageBox", "AdjustParameterPoleToIOffset", AdjustParameterPoleToIOffset);
            // PromptChangeLine is written right after AdjustParameterPoleToIOffset, the same order
            // as in ReadFile.
            memInifile.WriteValue("MessageBox", "PromptChangeLine", PromptChangeLine);
            //--是否改变当前片所有线反向
            memInifile.WriteValue("MessageBox", "ChangeDerectionSelectedPart", ChangeDerectionSelectedPart);
            //--已经添加残留布
            memInifile.WriteValue("MessageBox", "AddResidualLines", AddResidualLines);
            //--没有刀口无法进行模拟
            memInifile.WriteValue("MessageBox", "CannotMoNi", CannotMoNi);
            //--线段变更完成
            memInifile.WriteValue("MessageBox", "ChangeLineOver", ChangeLineOver);
            //--完成修改下刀点
            memInifile.WriteValue("MessageBox", "ChangeStartPosOver", ChangeStartPosOver);
            //--已经删除残留布
            memInifile.WriteValue("MessageBox", "ClearResidualLines", ClearResidualLines);
            //--已经删除所有冲孔
            memInifile.WriteValue("MessageBox", "DelPoles", DelPoles);
            //--已经完成水平对折
            memInifile.WriteValue("MessageBox", "FoldX", FoldX);
            //--已经完成水平对折
            memInifile.WriteValue("MessageBox", "FoldY", FoldY);
            //--已经旋转180度
            memInifile.WriteValue("MessageBox", "Rotate180", Rotate180);
            //--已经旋转90度
            memInifile.WriteValue("MessageBox", "Rotate90", Rotate90);
            //--保存成功
            memInifile.WriteValue("MessageBox", "SaveSuccessfully", SaveSuccessfully);
            //--是否保存该文件？
            memInifile.WriteValue("MessageBox", "IsSaveFile", IsSaveFile);
            //--请打开MARK文件
            memInifile.WriteValue("MessageBox", "OpenMarkFile", OpenMarkFile);
            //--文件格式错误
            memInifile.WriteValue("MessageBox", "FileFormatError", FileFormatError);
            //--请检查是否丢失了第几片衣片
            memInifile.WriteValue("MessageBox", "LostPiece", LostPiece);
            //--请检查是否丢失了第几片裁片的第N个数据
            memInifile.WriteValue("MessageBox", "LostPieceData", LostPieceData);
            //--文件中的数据单位与用户参数设置的数据单位不一致，选择文件数据单位？
            memInifile.WriteValue("MessageBox", "DataUnitInconsistent", DataUnitInconsistent);
            //--文件数据单位选择
            memInifile.WriteValue("MessageBox", "DataUnitChoose", DataUnitChoose);
            // The last message texts: duplicate-line conditions, the length warning and the
            // reverse target caption.
            memInifile.WriteValue("MessageBox", "DeleteRepeatLine", DeleteRepeatLine);
            memInifile.WriteValue("MessageBox", "LengthTooLong", LengthTooLong);
            memInifile.WriteValue("MessageBox", "ReverseChoose", ReverseChoose);
            //Lab
            memInifile.WriteValue("Lab", "Lab_XYLength", Lab_XYLength);
            // The Lab texts close the list of writes.
            memInifile.WriteValue("Lab", "Lab_TotalNum", Lab_TotalNum);

            #endregion

            // The collected pairs are saved to Path with gb2312, the same code page ReadFile
            // decodes with. A text containing a character that gb2312 cannot encode will not come
            // back unchanged after a save and a read.
            memInifile.SaveToFile(Path, Encoding.GetEncoding("gb2312"));
        }
        #endregion
    }
}
