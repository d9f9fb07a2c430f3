/*
 * Turns a sampled signal into turning-point values, pairs them into full ranges and leftover
 * half-waves, and sums reciprocal counts looked up through Csn. Calls must run in order: NumSet
 * and DataSet fill wav, PeakCalc fills pk, hloop fills range, mean and p, and EvalD, EvalD2 or
 * EvalD3 reads those.
 */
using System;
using System.Windows.Forms;
using System.Data;

class CWave
{
	private int num;
	private int peak_num;
	private int num_h;
	private int num_range;
	private double dt;
	private double E;
	private double[] wav;
	private double[] pk;
	private double[] range;
	private double[] mean;
	private double[] p;
	private readonly Csn sn=new Csn();
	/// <summary>
	/// Fits a parabola through three samples at -1, 0 and 1 and returns the vertex position and
	/// value. Example: 0, 2, 1 gives a = -1.5, b = 0.5 and a vertex value of 2 + 0.25/6 ≈ 2.042.
	/// </summary>
	private void peak(double[] y,double[] res)
	{
		double b;
		double a=(y[0]+y[2]-2.0*y[1])/2.0;

		b=-(y[0]-y[2])/2.0;

		double c=y[1];
		res[0]=-b/2.0/a;
		res[1]=c-(b*b)/4.0/a;
	}
	public CWave()
	{
		// p is the hloop stack and is fixed at 2000 entries, which caps how many unpaired values
		// it can hold.
		p=new double[2000];

		E=2.07e5;
	}
//--------------
	public void NumSet(int x)
	{
		num=x;
		wav=new double[num];
		pk=new double[num];
	}
//---------
	public void DtSet(double x)
	{
		dt=x;
	}
//-------
	public void DataSet(int n,double x)
	{
		wav[n]=x;
	}
//-----------
	public void PeakCalc()
	{
		int minn=0;
		int maxn=0;
		int i;

		int j=0;
		double[] y=null;
		double[] res=null;
		double temp;

		y=new double[3];
		res=new double[2];

		// Collapses runs of equal neighbours in place, so 1,1,2 becomes 1,2 and num shrinks to 2.
		// This keeps the parabola coefficient a in peak nonzero at every turning point. wav[0] is
		// read, so at least one sample is needed.
		temp=wav[0];
		for(i=1;i<num;i++)
		{
			wav[j]=temp;
			j=j+1;
			while(i<num && wav[i]==temp) 
			{
				i++;
			}
			if(i>=num)
			{
				j=j-1;
				break;
			}
			temp=wav[i];
		}
		wav[j]=temp;
		j=j+1;
		num=j;

		peak_num=0;
		for(i=0;i<num-2;i++)
		{
			y[0]=wav[i];
			y[1]=wav[i+1];
			y[2]=wav[i+2];

			// A change in the sign of the slope marks a turning point, so the first and last
			// samples are never stored.
			if((y[2]-y[1])*(y[1]-y[0])<=0.0)
			{
				if(y[1]>y[0])
				{
					maxn=maxn+1;
				}
				else
				{
					minn=minn+1;
				}
				peak(y,res);
				pk[peak_num]=res[1];
				peak_num=peak_num+1;
			}
		}
	}

	public int PeakNum()
	{
		return peak_num;
	}

	public int RangeNum()
	{
		return num_range;
	}

	public int HanpaNum()
	{
		return num_h;
	}

	public double PeakData(int n)
	{
		return pk[n];
	}
	public double RangeData(int n)
	{
		return range[n];
	}
	public double MeanData(int n)
	{
		return mean[n];
	}
	public double HanpaData(int n)
	{
		return p[n];
	}

	public void hloop()
	{
		range=new double[peak_num];
		mean=new double[peak_num];
		int k;
		int i;
		int j;
		i=0;
		j=0;
		for(k=0;k<peak_num;k++)
		{
			i=i+1;
			double ss;
			double sig=pk[k];
			p[i-1]=sig;

			// Example: peaks 0, 5, 3, 8 form no pair until 8 arrives. Then range 2 with mean 4 is
			// recorded and the stack becomes 0, 8, giving num_h 2 and num_range 1.
			while(i>2)
			{
				ss=Math.Abs(p[i-2]-p[i-3]);
				double ss_new=Math.Abs(p[i-1]-p[i-2]);
				// Pairs only when the newer range is at least the older one; otherwise more peaks
				// are pushed.
				if(ss>ss_new) 
				{
					break;
				}
				range[j]=ss;
				mean[j]=(p[i-2]+p[i-3])/2.0;
				j=j+1;
				i=i-2;
				// Removes the pair and places the current peak at the new top before testing
				// again.
				p[i-1]=sig;
			}
		}
		num_h=i;
		num_range=j;
	}

	public double EvalD()
	{
		int i;
		double d=0.0;
		for(i=0;i<num_range;i++)
		{
			double ss=range[i]*E/2;
			d=d+1.0/sn.SN1(ss);
		}
		for(i=0;i<num_h;i++)
		{
			// Each leftover half-wave is the gap between successive stack values, with the first
			// measured from zero, and it counts as half.
			double ss=Math.Abs(p[i]-(i==0?0.0:p[i-1]))*E/2;
			d=d+1.0/sn.SN1(ss)/2.0;
		}

		return d;
	}

	public double EvalD2()
	{
		int i;
		double d=0.0;
		for(i=0;i<num_range;i++)
		{
			double ss=range[i]*E/2;
			d=d+1.0/sn.SN2(ss);
		}
		for(i=0;i<num_h;i++)
		{
			double ss=Math.Abs(p[i]-(i==0?0.0:p[i-1]))*E/2;
			d=d+1.0/sn.SN2(ss)/2.0;
		}

		return d;
	}

	public double EvalD3()
	{
		int i;
		double d=0.0;
		for(i=0;i<num_range;i++)
		{
			// Unlike EvalD and EvalD2, the range goes to SN3 unscaled.
			double ss=range[i];
			d=d+1.0/sn.SN3(ss);
		}
		for(i=0;i<num_h;i++)
		{
			double ss=Math.Abs(p[i]-(i==0?0.0:p[i-1]));
			d=d+1.0/sn.SN3(ss)/2.0;
		}
		return d;
	}
}
