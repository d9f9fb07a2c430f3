/*
 * Windows form that drives CWave in three steps, with each button enabling the next. The first
 * reads a CSV of samples, computes turning-point values and offers to save them. The second pairs
 * them into ranges and half-waves and saves range and mean rows. The third sums reciprocal counts
 * using the curve chosen by radio button and shows the total. Saved files are written in Shift-JIS
 * with CRLF line ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.IO;

namespace FatigueEval{
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// One CWave holds all state between the three button clicks; loading a new file replaces
		/// its arrays.
		/// </summary>
		private CWave wave;
		private System.Windows.Forms.Button peak;
		private System.Windows.Forms.Button HL;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button Eval;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textDamage;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.Label label6;
		private System.ComponentModel.Container components;
		public Form1()
		{
			try
			{
				InitializeComponent();
				wave=new CWave();
				radioButton1.Checked=true;
			}
			catch
			{
				// Releases what InitializeComponent created before the exception propagates.
				base.Dispose(true);
				throw;
			}
		}

		private void DisposeComponents()
		{
			if (components!=null) 
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// Components are disposed only on an explicit Dispose; the finalizer path skips them and
		/// only calls the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.peak = new System.Windows.Forms.Button();
            this.HL = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.Eval = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textDamage = new System.Windows.Forms.TextBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // peak
            // 
            this.peak.Location = new System.Drawing.Point(75, 43);
            this.peak.Name = "peak";
            this.peak.Size = new System.Drawing.Size(75, 23);
            this.peak.TabIndex = 0;
            this.peak.Text = "実行1";
            this.peak.UseVisualStyleBackColor = true;
            this.peak.Click += new System.EventHandler(this.peak_Click);
            // 
            // HL
            // 
            this.HL.Enabled = false;
            this.HL.Location = new System.Drawing.Point(75, 91);
            this.HL.Name = "HL";
            this.HL.Size = new System.Drawing.Size(75, 23);
            this.HL.TabIndex = 1;
            this.HL.Text = "実行2";
            this.HL.UseVisualStyleBackColor = true;
            this.HL.Click += new System.EventHandler(this.HL_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(156, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(309, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "時系列ひずみデータの読み込み及びピーク値の出力";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(157, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "ヒステリシスループ法の適用";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(214, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "(半波および平均値の出力)";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // Eval
            // 
            this.Eval.Enabled = false;
            this.Eval.Location = new System.Drawing.Point(74, 143);
            this.Eval.Name = "Eval";
            this.Eval.Size = new System.Drawing.Size(75, 23);
            this.Eval.TabIndex = 5;
            this.Eval.Text = "実行3";
            this.Eval.UseVisualStyleBackColor = true;
            this.Eval.Click += new System.EventHandler(this.Eval_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(157, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "疲労被害評価";
            // 
            // textDamage
            // 
            this.textDamage.Location = new System.Drawing.Point(282, 146);
            this.textDamage.Name = "textDamage";
            this.textDamage.Size = new System.Drawing.Size(160, 19);
            this.textDamage.TabIndex = 7;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(115, 212);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(168, 16);
            this.radioButton1.TabIndex = 8;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "設計疲労曲線(Su≦550MPa)";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(115, 235);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(214, 16);
            this.radioButton2.TabIndex = 9;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "設計疲労曲線(790MPa≦Su<900MPa)";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(96, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(331, 16);
            this.label5.TabIndex = 11;
            this.label5.Text = "ヒステリシスループ法による疲労被害評価";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(115, 257);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(184, 16);
            this.radioButton3.TabIndex = 0;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "NUPECラチェット評価用疲労曲線";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(97, 184);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "疲労曲線の選択";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 326);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.textDamage);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Eval);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.HL);
            this.Controls.Add(this.peak);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Fatigue Evaluation System by S.Gardeza & A.Seldetro";
            this.ResumeLayout(false);
            this.PerformLayout();

		}		

		private void peak_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog fd;
			string s;
			string[] res;
			int n;
			int h;

			System.IO.StreamWriter f;

			char[] ch={','};

			StreamReader sr=null;

			openFileDialog1.FileName="*.csv";


			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				// Expected layout is a first line of "count,step", then count lines whose first
				// comma field is the sample; extra fields are ignored. Encoding.Default is the
				// system ANSI code page.
				sr=new StreamReader(openFileDialog1.FileName , System.Text.Encoding.Default);
				try
				{
					s=sr.ReadLine();

					res=s.Split(ch);

					s=res[0];
					// Malformed or short files throw here; the reader is closed all the same.
					n=int.Parse(s);
					wave.NumSet(n);
					double dt=double.Parse(res[1]);
					wave.DtSet(dt);
					for(h=0;h<n;h++)
					{
						s=sr.ReadLine();
						res=s.Split(ch);
						wave.DataSet(h,double.Parse(res[0]));
					}
				}
				finally
				{
					sr.Close();
				}
			}
			else
			{
				return;
			}

			// Runs only after a successful load, since cancelling the open dialog returns above.
			wave.PeakCalc();
			fd=new SaveFileDialog();
			fd.AddExtension=true;
			 fd.DefaultExt="csv";
			 fd.FileName="*.csv";
			 fd.OverwritePrompt=true;
			 fd.Filter="csv file(*.csv)|*.csv";

			if(fd.ShowDialog()==DialogResult.OK)
			{
				f=new System.IO.StreamWriter(fd.OpenFile(),
					System.Text.Encoding.GetEncoding("shift-jis"));

				double x;
				// Output is the peak count on the first line, then one value per line.
				s=wave.PeakNum().ToString();
				f.Write(s+"\r\n");
				for(n=0;n<wave.PeakNum();n++)
				{
					x=wave.PeakData(n);
					s=x.ToString()+"\r\n";
					f.Write(s);
				}
				f.Close();
			}
			// Enabled even if the save was cancelled, because the peaks are already held in wave.
			HL.Enabled=true;
		}

		private void HL_Click(object sender, System.EventArgs e)
		{
			int i;
			string s;
			System.Windows.Forms.SaveFileDialog fd=null;
			System.IO.StreamWriter f=null;

			// Recomputed on each click from the stored peaks.
			wave.hloop();
			fd=new SaveFileDialog();
			fd.AddExtension=true;
			 fd.DefaultExt="csv";
			 fd.FileName="*.csv";
			 fd.OverwritePrompt=true;
			 fd.Filter="csv file(*.csv)|*.csv";
			if(fd.ShowDialog()==DialogResult.OK)
			{
				f=new System.IO.StreamWriter(fd.OpenFile(),
					 System.Text.Encoding.GetEncoding("shift-jis"));

				double mean;
				double range;
				// Each full range is written as two rows, so the row count is twice the ranges
				// plus the half-waves. Example: 1 range and 2 half-waves give 4 rows.
				int num=wave.RangeNum()*2+wave.HanpaNum();

				s=num.ToString();
				f.Write(s+"\r\n");

				for(i=0;i<wave.RangeNum();i++)
				{
				    mean=wave.MeanData(i);
					range=wave.RangeData(i);
					s=range.ToString()+","+mean.ToString()+"\r\n";
					f.Write(s);
					f.Write(s);
				}
				
				// The first half-wave is measured from zero, so its mean is half its value,
				// matching the zero start used in EvalD.
				s=wave.HanpaData(0)+","+wave.HanpaData(0)/2+"\r\n";
				f.Write(s);

				for(i=0;i<wave.HanpaNum()-1;i++)
				{
					range=Math.Abs(wave.HanpaData(i+1)-wave.HanpaData(i));
					mean=(wave.HanpaData(i+1)+wave.HanpaData(i))/2;
					s=range+","+mean+"\r\n";
					f.Write(s);
				}
				f.Close();
			}
			Eval.Enabled=true;

		}

		private void Eval_Click(object sender, System.EventArgs e)
		{
			// Radio buttons on the same form are mutually exclusive, so only one branch runs;
			// radioButton1 is checked at start.
			if(radioButton1.Checked)
			{
				double dd=wave.EvalD();
				textDamage.Text=dd.ToString();
			}
			if(radioButton2.Checked)
			{
				double dd2=wave.EvalD2();
				textDamage.Text=dd2.ToString();
			}
			if(radioButton3.Checked)
			{
				double dd3=wave.EvalD3();
				textDamage.Text=dd3.ToString();
			}
		}
	}
}
