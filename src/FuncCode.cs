/*
 * Defines integer function codes for a Modbus-style protocol, covering standard coil and register
 * requests plus device-specific EEPROM and A/D reads, and pairs them with error response codes.
 * The constants only name values.
 */
namespace AnalysisMD
{
    internal class FuncCode
    {
        /// <summary>
        /// Each value is the function byte sent in a request frame.
        /// </summary>
        public const int DigitalRead = 1;                    //离散输出（线圈）读（0x01）
        public const int DigitalInputRead = 2;               //离散输入（线圈）读
        public const int AnalogueRead = 3;                   //保持寄存器读                   
        public const int AnalogueInputRead = 4;              //输入寄存器读
        public const int DigitalWrite = 5;                   //离散（线圈）输出写
        public const int AnalogueWrite = 6;                  //保持寄存器输出写

        public const int LoopBack = 8;                       //诊断
        public const int MultiDigitalWrite = 15;             //强制多个继电器（0x0F）
        public const int MultiAnalogueWrite = 16;            //（16）预置多寄存器

            //以下是MDPZ的功能
        public const int EEPROMAcsess_R = 66;                //EEPROM操作
          //模拟量读取
        public const int AnalogueInputRead1 = 70;           //4通道A/D 
        public const int AnalogueInputRead2 = 71;
        public const int AnalogueInputRead3 = 72;
        public const int AnalogueInputRead4 = 73;           //4通道A/D 

            //出错代码
        public const int Error = 0x80;                      //Unknown Erro
        public const int DigitalReadError = 0X81;           //离散输出（线圈）读（0x01）
        public const int DigitalInputReadError = 0X82;      //离散输入（线圈）读
        public const int AnalogueReadError = 0X83;          //保持寄存器读
        public const int AnalogueInputReadError = 0x84;     //输入寄存器读
        /// <summary>
        /// 71 is 0x47, and 0x47 + 0x80 gives 0xC7.
        /// </summary>
        public const int AnalogueInputRead2Error = 0xC7;
        public const int AnalogueInputRead3Error = 0xC8;
        public const int AnalogueInputRead4Error = 0xC9;
        public const int DigitalWriteError = 0x85;          //离散（线圈）输出写
        public const int AnalogueWriteError = 0X86;         //保持寄存器输出写
        public const int LoopBackError = 0X88;              //诊断
        public const int MultiDigitalWriteError = 0X8F;     //强制多个继电器（0x0F)
        public const int MultiAnalogueWriteError = 0X90;    //（16）预置多寄存器

        public const int  FloatingReadError = 0xC6;         //浮点数读，暂时不支持
        public const int  FloatingWriteError = 0xC7;        //浮点数写，暂时不支持
            //以下是MDPZ的功能
        public const int EEPROMAcsess_RError = 0xC2;       //EEPROM操作


    }
}
