using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// Scope:          DependentDevice                 <!--Instruction for generation test frames-->
    /// 
    /// TARGET:         0x08A1.                         <!--Functional address for Radiant-->
    /// SOURCE:         0x08A1.                         <!--Functional address for Radiant-->
    /// MSG_NO:         0x08.                           <!--Functional address for CAN driver-->
    /// BASE_AD:        0x08.                           <!--Base address of the product-->
    /// OP_CODE_MSB     0x25
    /// MA:             0x01 <default> subscriber 0x01  Frame defined with MA = 01 represents a default frame sent by subscribers
    /// <InstructionDeviceMACsOperatingCode>            <!--The OP code is given via XML-->
    public class HC_CTRL_STATUS_reply_induction : HC_CTRL_STATUS_reply
    {
        #region Constructors

        /// <summary>
        /// No field masks are made here; both payload bytes are read straight from Body.
        /// </summary>
        public HC_CTRL_STATUS_reply_induction(byte[] body) : base(body) { }

        /// <summary>
        /// Creates a HC_CTRL_STATUS-message from scratch.
        /// </summary>
        public HC_CTRL_STATUS_reply_induction() : this(new byte[DataIndex + DataLength]) 
        {
            // The arguments are the same as in the radiant variant, so the two replies differ only
            // in payload length and layout.
            OperatingCode = 0x25;
            Control = 0x03;
        }
        #endregion

        [MessageField(typeof(HC_CTRL_STATUS_reply_induction), 0)]
        public virtual byte ZC_INFO_1
        {
            get { return Body[DataIndex]; }
            set { Body[DataIndex] = value; }
        }

        [MessageField(typeof(HC_CTRL_STATUS_reply_induction), 1)]
        public virtual byte ZC_INFO_2
        {
            get { return Body[DataIndex + 1]; }
            set { Body[DataIndex + 1] = value; }
        }

        /// <summary>
        /// Zero based index of the first body data byte.
        /// </summary>
        public new static int DataIndex
        {
            // The induction payload also starts right after the base reply's fields, matching the
            // radiant variant's index.
            get { return HC_CTRL_STATUS_reply.DataIndex + HC_CTRL_STATUS_reply.DataLength; }
        }

        /// <summary>
        /// Two payload bytes; CorrectBodyLength needs the total to be exactly DataIndex + 2.
        /// </summary>
        public new static int DataLength { get { return 2; } }

        public override bool CorrectBodyLength { get { return Length == DataIndex + DataLength; } }
    }
}
