/*
 * A WinForms modal form for entering the text of an NF-e correction letter. The view model is
 * created with the form, and bindings are attached on Load. Those bindings connect the multiline
 * text box to Texto, updated on every keystroke, and a label to NumeroDeCaracteres. Ok hands
 * control to the view model's Finaliza, while Cancel closes with DialogResult.Cancel. Afterward
 * the caller reads Texto.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GRBase.generico;
using GarraNo.ViewModels;
using GarraNo.Properties;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Panel = System.Windows.Forms.Panel;
using TextBox = System.Windows.Forms.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace GarraNo.Views
{
    public class TextoDeCartaDeCorrecaoDeNFeView : GenericFormModal
    {
        public string Texto => viewModel.Texto;

        private readonly TextoDeCartaDeCorrecaoDeNFeViewModel viewModel;

        private IContainer components;
        private ToolTip ToolTip;
        private Panel panelDados;
        private TableLayoutPanel panelExterno;
        private FlowLayoutPanel panelBotoes;
        private Button btCancelar;
        private Button btOk;
        private Label label1;
        private OpenFileDialog openFileDialog;
        private BindingSource FaturaveisBindingSource;
        private TextBox tbJustificativa;
        private Label label2;
        private Label lbNumeroDeCaracteres;

        public TextoDeCartaDeCorrecaoDeNFeView()
        {
            InitializeComponent();
            viewModel = new TextoDeCartaDeCorrecaoDeNFeViewModel(this);
        }

        public override void AtribuiDataBindings()
        {
            // OnPropertyChanged pushes each keystroke to the view model, which lets the
            // character-count label follow the typing.
            tbJustificativa.DataBindings.Add("Text", viewModel, "Texto", true, DataSourceUpdateMode.OnPropertyChanged);
            lbNumeroDeCaracteres.DataBindings.Add("Text", viewModel, "NumeroDeCaracteres");
        }

        private void JustificativaDeCancelamentoDeNFeView_Load(object sender, EventArgs e)
        {
            AtribuiDataBindings();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // btOk has no DialogResult of its own, unlike btCancelar, so clicking it does not
            // close the form by itself.
            viewModel.Finaliza();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip and the BindingSource created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tbJustificativa accepts Return, so Enter inside it inserts a line break instead of
        /// triggering the AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ToolTip = new ToolTip(components);
            panelDados = new Panel();
            lbNumeroDeCaracteres = new Label();
            label2 = new Label();
            tbJustificativa = new TextBox();
            label1 = new Label();
            FaturaveisBindingSource = new BindingSource(components);
            panelExterno = new TableLayoutPanel();
            panelBotoes = new FlowLayoutPanel();
            btCancelar = new Button();
            btOk = new Button();
            openFileDialog = new OpenFileDialog();
            panelDados.SuspendLayout();
            ((ISupportInitialize)FaturaveisBindingSource).BeginInit();
            panelExterno.SuspendLayout();
            panelBotoes.SuspendLayout();
            SuspendLayout();
            // 
            // panelDados
            // 
            panelDados.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelDados.BackColor = Color.White;
            panelDados.BorderStyle = BorderStyle.FixedSingle;
            panelDados.Controls.Add(lbNumeroDeCaracteres);
            panelDados.Controls.Add(label2);
            panelDados.Controls.Add(tbJustificativa);
            panelDados.Controls.Add(label1);
            panelDados.Location = new Point(10, 10);
            panelDados.Margin = new Padding(0);
            panelDados.Name = "panelDados";
            panelDados.Padding = new Padding(20);
            panelDados.Size = new Size(634, 298);
            panelDados.TabIndex = 0;
            // 
            // lbNumeroDeCaracteres
            // 
            lbNumeroDeCaracteres.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbNumeroDeCaracteres.Location = new Point(521, 269);
            lbNumeroDeCaracteres.Margin = new Padding(3, 0, 0, 0);
            lbNumeroDeCaracteres.Name = "lbNumeroDeCaracteres";
            lbNumeroDeCaracteres.Size = new Size(100, 23);
            lbNumeroDeCaracteres.TabIndex = 3;
            lbNumeroDeCaracteres.Text = "0";
            lbNumeroDeCaracteres.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Font = new Font("Tahoma", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
            label2.ForeColor = SystemColors.ControlText;
            label2.Location = new Point(12, 275);
            label2.Margin = new Padding(3, 30, 3, 1);
            label2.Name = "label2";
            label2.Size = new Size(307, 13);
            label2.TabIndex = 2;
            label2.Text = "O texto da correção deve conter entre 15 e 1.000 caracteres.";
            // 
            // tbJustificativa
            // 
            tbJustificativa.AcceptsReturn = true;
            tbJustificativa.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tbJustificativa.Location = new Point(12, 33);
            tbJustificativa.Margin = new Padding(1);
            tbJustificativa.Multiline = true;
            tbJustificativa.Name = "tbJustificativa";
            tbJustificativa.Size = new Size(609, 235);
            tbJustificativa.TabIndex = 1;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Left;
            label1.AutoSize = true;
            label1.ForeColor = SystemColors.ControlText;
            label1.Location = new Point(14, 18);
            label1.Margin = new Padding(3, 30, 3, 1);
            label1.Name = "label1";
            label1.Size = new Size(64, 13);
            label1.TabIndex = 0;
            label1.Text = "Correção: *";
            // 
            // panelExterno
            // 
            panelExterno.AutoSize = true;
            panelExterno.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelExterno.ColumnCount = 1;
            panelExterno.ColumnStyles.Add(new ColumnStyle());
            panelExterno.Controls.Add(panelBotoes, 0, 1);
            panelExterno.Controls.Add(panelDados, 0, 0);
            panelExterno.Location = new Point(0, 0);
            panelExterno.Margin = new Padding(0);
            panelExterno.Name = "panelExterno";
            panelExterno.Padding = new Padding(10);
            panelExterno.RowCount = 2;
            panelExterno.RowStyles.Add(new RowStyle());
            panelExterno.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            panelExterno.Size = new Size(654, 351);
            panelExterno.TabIndex = 0;
            // 
            // panelBotoes
            // 
            panelBotoes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelBotoes.AutoSize = true;
            panelBotoes.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelBotoes.Controls.Add(btCancelar);
            panelBotoes.Controls.Add(btOk);
            panelBotoes.FlowDirection = FlowDirection.RightToLeft;
            panelBotoes.Location = new Point(10, 308);
            panelBotoes.Margin = new Padding(0);
            panelBotoes.MinimumSize = new Size(200, 33);
            panelBotoes.Name = "panelBotoes";
            panelBotoes.Size = new Size(634, 33);
            panelBotoes.TabIndex = 1;
            // 
            // btCancelar
            // 
            btCancelar.DialogResult = DialogResult.Cancel;
            btCancelar.Location = new Point(559, 10);
            btCancelar.Margin = new Padding(3, 10, 0, 0);
            btCancelar.Name = "btCancelar";
            btCancelar.Size = new Size(75, 23);
            btCancelar.TabIndex = 1;
            btCancelar.Text = "&Cancelar";
            btCancelar.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            btOk.Location = new Point(498, 10);
            btOk.Margin = new Padding(3, 10, 0, 0);
            btOk.Name = "btOk";
            btOk.Size = new Size(58, 23);
            btOk.TabIndex = 0;
            btOk.Text = "Ok";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += btOk_Click;
            // 
            // TextoDeCartaDeCorrecaoDeNFeView
            // 
            AcceptButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btCancelar;
            ClientSize = new Size(654, 351);
            Controls.Add(panelExterno);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TextoDeCartaDeCorrecaoDeNFeView";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "124 - Emissão de carta de correção eletrônica";
            Load += JustificativaDeCancelamentoDeNFeView_Load;
            panelDados.ResumeLayout(false);
            panelDados.PerformLayout();
            ((ISupportInitialize)FaturaveisBindingSource).EndInit();
            panelExterno.ResumeLayout(false);
            panelExterno.PerformLayout();
            panelBotoes.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
