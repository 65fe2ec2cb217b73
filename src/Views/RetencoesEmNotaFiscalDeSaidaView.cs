/*
 * WinForms modal dialog that lists retentions in a grid and shows their calculation base and
 * computed total. The constructor creates the RetencoesEmNotaFiscalDeSaidaViewModel with this
 * form, the list, the base value and the query-mode flag. On Load, the grid is bound to the view
 * model's Retencoes and the two total labels to its properties. Query mode is applied last, after
 * the bindings are in place. Ok confirms with DialogResult.OK, and Cancel or Esc cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
  public class RetencoesEmNotaFiscalDeSaidaView : GenericFormModal
  {
    private readonly RetencoesEmNotaFiscalDeSaidaViewModel viewModel;
    private IContainer components;
    private Button btCancelar;
    private Button btOk;
    private BindingSource BindingSource;
    private DataGridView grid;
    private Label label1;
    private Label label2;
    private Label lbBaseDeCalculoDasRetencoes;
    private Label lbValorRetencaoCalculada;
    private Panel panel1;
    private DataGridViewTextBoxColumn NomeDaRetencao;
    private DataGridViewTextBoxColumn Percentagem;
    private DataGridViewTextBoxColumn Valor;

    public RetencoesEmNotaFiscalDeSaidaView(List<NotaFiscalDeSaidaDTO.RetencaoDTO> retencoes, decimal baseDeCalculoDasRetencoes, bool isModoConsulta)
    {
      InitializeComponent();
      viewModel = new RetencoesEmNotaFiscalDeSaidaViewModel(this, retencoes, baseDeCalculoDasRetencoes, isModoConsulta);
    }

    public override void AtribuiDataSources()
    {
      // This replaces the designer's BindingSource, so the rows come from the view model's
      // Retencoes.
      grid.DataSource = viewModel.Retencoes;
    }

    public override void AtribuiDataBindings()
    {
      base.AtribuiDataBindings();

      // Formatting is enabled with "###,##0.00", giving two decimals and thousands grouping, and a
      // null value shows as "0".
      lbBaseDeCalculoDasRetencoes.DataBindings.Add("Text", viewModel, "BaseDeCalculoDasRetencoes", true, DataSourceUpdateMode.OnPropertyChanged, "0", "###,##0.00");
      lbValorRetencaoCalculada.DataBindings.Add("Text", viewModel, "ValorRetencaoCalculada", true, DataSourceUpdateMode.OnPropertyChanged, "0", "###,##0.00");
    }

    private void view_Load(object sender, EventArgs e)
    {
      AtribuiDataSources();
      AtribuiDataBindings();
      if (viewModel.IsModoConsulta)
        AplicaModoConsulta();
    }

    private void btOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      showMessage("Informação inválida!");
      // Setting ThrowException to false keeps an unparseable cell value from raising an exception
      // once the message is shown.
      e.ThrowException = false;
    }

    private void grid_Leave(object sender, EventArgs e)
    {
      // Clearing the selection leaves no highlighted cell once focus moves off the grid.
      grid.ClearSelection();
    }

    protected override void Dispose(bool disposing)
    {
      if ((disposing) && (this.components != null))
        this.components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// AutoGenerateColumns is off, so the grid shows only three columns, bound by DataPropertyName.
    /// NomeDaRetencao is read-only, leaving Percentagem and Valor editable. Percentagem uses
    /// "##0.00####", which shows 2 to 6 decimals, so 5 displays as 5.00 and 1.234567 keeps all six
    /// digits.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
      this.btOk = new Button();
      this.btCancelar = new Button();
      this.BindingSource = new BindingSource(this.components);
      this.grid = new DataGridView();
      this.label1 = new Label();
      this.label2 = new Label();
      this.lbBaseDeCalculoDasRetencoes = new Label();
      this.lbValorRetencaoCalculada = new Label();
      this.panel1 = new Panel();
      this.NomeDaRetencao = new DataGridViewTextBoxColumn();
      this.Percentagem = new DataGridViewTextBoxColumn();
      this.Valor = new DataGridViewTextBoxColumn();
      ((ISupportInitialize)(this.BindingSource)).BeginInit();
      ((ISupportInitialize)(this.grid)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btOk
      // 
      this.btOk.Location = new Point(438, 272);
      this.btOk.Name = "btOk";
      this.btOk.Size = new Size(75, 23);
      this.btOk.TabIndex = 1;
      this.btOk.Text = "&Ok";
      this.btOk.UseVisualStyleBackColor = true;
      this.btOk.Click += new EventHandler(this.btOk_Click);
      // 
      // btCancelar
      // 
      this.btCancelar.DialogResult = DialogResult.Cancel;
      this.btCancelar.Location = new Point(519, 272);
      this.btCancelar.Name = "btCancelar";
      this.btCancelar.Size = new Size(75, 23);
      this.btCancelar.TabIndex = 2;
      this.btCancelar.Text = "&Cancelar";
      this.btCancelar.UseVisualStyleBackColor = true;
      // 
      // BindingSource
      // 
      this.BindingSource.DataSource = typeof(RetencoesEmNotaFiscalDeSaidaViewModel.RetencaoVM);
      // 
      // grid
      // 
      this.grid.AllowUserToAddRows = false;
      this.grid.AllowUserToDeleteRows = false;
      this.grid.AllowUserToResizeColumns = false;
      this.grid.AllowUserToResizeRows = false;
      this.grid.AutoGenerateColumns = false;
      this.grid.BackgroundColor = Color.White;
      this.grid.BorderStyle = BorderStyle.Fixed3D;
      this.grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
      dataGridViewCellStyle1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.grid.Columns.AddRange(new DataGridViewColumn[] {
            this.NomeDaRetencao,
            this.Percentagem,
            this.Valor});
      this.grid.DataSource = this.BindingSource;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.MenuHighlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      this.grid.DefaultCellStyle = dataGridViewCellStyle2;
      this.grid.GridColor = SystemColors.ControlLight;
      this.grid.Location = new Point(8, 10);
      this.grid.Margin = new Padding(0);
      this.grid.MultiSelect = false;
      this.grid.Name = "grid";
      this.grid.RowHeadersVisible = false;
      this.grid.RowHeadersWidth = 16;
      this.grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.grid.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
      this.grid.RowTemplate.Height = 18;
      this.grid.RowTemplate.Resizable = DataGridViewTriState.False;
      this.grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
      this.grid.ShowCellToolTips = false;
      this.grid.ShowEditingIcon = false;
      this.grid.Size = new Size(564, 190);
      this.grid.TabIndex = 0;
      this.grid.DataError += new DataGridViewDataErrorEventHandler(this.grid_DataError);
      this.grid.Leave += new EventHandler(this.grid_Leave);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(373, 209);
      this.label1.Name = "label1";
      this.label1.Size = new Size(108, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Base de cálculo (R$):";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(325, 229);
      this.label2.Name = "label2";
      this.label2.Size = new Size(155, 13);
      this.label2.TabIndex = 3;
      this.label2.Text = "Valor total das retenções (R$):";
      // 
      // lbBaseDeCalculoDasRetencoes
      // 
      this.lbBaseDeCalculoDasRetencoes.BackColor = Color.WhiteSmoke;
      this.lbBaseDeCalculoDasRetencoes.BorderStyle = BorderStyle.FixedSingle;
      this.lbBaseDeCalculoDasRetencoes.Location = new Point(484, 206);
      this.lbBaseDeCalculoDasRetencoes.Name = "lbBaseDeCalculoDasRetencoes";
      this.lbBaseDeCalculoDasRetencoes.Size = new Size(88, 18);
      this.lbBaseDeCalculoDasRetencoes.TabIndex = 2;
      this.lbBaseDeCalculoDasRetencoes.Text = "0,00";
      this.lbBaseDeCalculoDasRetencoes.TextAlign = ContentAlignment.MiddleRight;
      // 
      // lbValorRetencaoCalculada
      // 
      this.lbValorRetencaoCalculada.BackColor = Color.WhiteSmoke;
      this.lbValorRetencaoCalculada.BorderStyle = BorderStyle.FixedSingle;
      this.lbValorRetencaoCalculada.Location = new Point(484, 226);
      this.lbValorRetencaoCalculada.Name = "lbValorRetencaoCalculada";
      this.lbValorRetencaoCalculada.Size = new Size(88, 18);
      this.lbValorRetencaoCalculada.TabIndex = 6;
      this.lbValorRetencaoCalculada.Text = "0,00";
      this.lbValorRetencaoCalculada.TextAlign = ContentAlignment.MiddleRight;
      // 
      // panel1
      // 
      this.panel1.BackColor = Color.White;
      this.panel1.BorderStyle = BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.grid);
      this.panel1.Controls.Add(this.lbValorRetencaoCalculada);
      this.panel1.Controls.Add(this.lbBaseDeCalculoDasRetencoes);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Location = new Point(12, 12);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(582, 254);
      this.panel1.TabIndex = 0;
      // 
      // NomeDaRetencao
      // 
      this.NomeDaRetencao.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.NomeDaRetencao.DataPropertyName = "NomeDaRetencao";
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      this.NomeDaRetencao.DefaultCellStyle = dataGridViewCellStyle3;
      this.NomeDaRetencao.HeaderText = "Descrição";
      this.NomeDaRetencao.Name = "NomeDaRetencao";
      this.NomeDaRetencao.ReadOnly = true;
      this.NomeDaRetencao.SortMode = DataGridViewColumnSortMode.NotSortable;
      // 
      // Percentagem
      // 
      this.Percentagem.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      this.Percentagem.DataPropertyName = "Percentagem";
      dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle4.Format = "##0.00####";
      dataGridViewCellStyle4.NullValue = null;
      this.Percentagem.DefaultCellStyle = dataGridViewCellStyle4;
      this.Percentagem.HeaderText = "Percentagem";
      this.Percentagem.Name = "Percentagem";
      this.Percentagem.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Percentagem.Width = 95;
      // 
      // Valor
      // 
      this.Valor.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      this.Valor.DataPropertyName = "Valor";
      dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle5.Format = "#,##0.00";
      dataGridViewCellStyle5.NullValue = null;
      this.Valor.DefaultCellStyle = dataGridViewCellStyle5;
      this.Valor.HeaderText = "Valor - R$";
      this.Valor.Name = "Valor";
      this.Valor.SortMode = DataGridViewColumnSortMode.NotSortable;
      // 
      // RetencoesEmNotaFiscalDeSaidaView
      // 
      this.AcceptButton = this.btOk;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btCancelar;
      this.ClientSize = new Size(604, 305);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.btCancelar);
      this.Controls.Add(this.btOk);
      this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RetencoesEmNotaFiscalDeSaidaView";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "124 - Retenções";
      this.Load += new EventHandler(this.view_Load);
      ((ISupportInitialize)(this.BindingSource)).EndInit();
      ((ISupportInitialize)(this.grid)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
