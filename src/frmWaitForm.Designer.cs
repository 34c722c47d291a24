namespace AnalysisMD
{
  partial class frmWaitForm
  {
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.lblWait = new BarSoft.Controls.ExControls.ExLabel();
      this.SuspendLayout();
      // 
      // lblWait
      // 
      this.lblWait.AutoSize = true;
      this.lblWait.Font = new System.Drawing.Font( "MS UI Gothic" , 24F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ((byte)(128)) );
      this.lblWait.Location = new System.Drawing.Point( 42 , 52 );
      this.lblWait.Name = "lblWait";
      this.lblWait.ProgressNum = 4;
      this.lblWait.ProgressText = "無線経路保存中";
      this.lblWait.Size = new System.Drawing.Size( 239 , 33 );
      this.lblWait.TabIndex = 0;
      this.lblWait.Text = "無線経路保存中";
      // 
      // frmWaitForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 12F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.CornflowerBlue;
      this.ClientSize = new System.Drawing.Size( 373 , 137 );
      this.ControlBox = false;
      this.Controls.Add( this.lblWait );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "frmWaitForm";
      this.p_IsClose = false;
      this.Text = "";
      this.Load += new System.EventHandler( this.frmWaitForm_Load );
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    #endregion

    private BarSoft.Controls.ExControls.ExLabel lblWait;

  }
}
