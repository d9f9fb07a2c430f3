/*
 * Turns an input value into a count through one of three curves. SN1 and SN2 look up a 46-point
 * table with cubic splines held by two CInterp instances, and SN3 solves a power-law equation by
 * Newton iteration. The constructor sizes both interpolators before TableSet hands them their
 * arrays, since CInterp takes its count from Num and not from the arrays. Inputs below a table's
 * first entry return 1e9 instead of reaching the spline.
 */
using System;
using System.Windows.Forms;

class Csn
{
	private int num1;
	private int num2;
	/// <summary>
	/// Each interpolator keeps references to the arrays that TableSet builds, not copies.
	/// </summary>
	private readonly CInterp sn1;
	private readonly CInterp sn2;
	/// <summary>
	/// Shared with f. SN3 sets it before every solve, so f poses a different equation on each call.
	/// </summary>
	private double dE;
	private void TableSet()
	{
		double[] ss=null;
		double[] nn1=null;

		// ss must increase strictly for the spline's bisection. nn1 pairs with it index by index
		// and falls from 1000000 to 10.
		ss=new double[num1];

		ss[0]=85;
		ss[1]=86;
		ss[2]=87;
		ss[3]=88;
		ss[4]=90;
		ss[5]=92;
		ss[6]=95;
		ss[7]=100;
		ss[8]=110;
		ss[9]=128;
		ss[10]=130;
		ss[11]=135;
		ss[12]=140;
		ss[13]=145;
		ss[14]=155;
		ss[15]=170;
		ss[16]=185;
		ss[17]=205;
		ss[18]=250;
		ss[19]=260;
		ss[20]=275;
		ss[21]=290;
		ss[22]=305;
		ss[23]=330;
        ss[24] = 350;
        ss[25] = 390;
        ss[26] = 440;
        ss[27] = 580;
        ss[28] = 600;
        ss[29] = 620;
        ss[30] = 640;
        ss[31] = 670;
        ss[32] = 720;
        ss[33] = 800;
        ss[34] = 900;
        ss[35] = 1050;
        ss[36] = 1350;
        ss[37] = 1400;
        ss[38] = 1500;
        ss[39] = 1600;
        ss[40] = 1700;
        ss[41] = 1850;
        ss[42] = 2000;
        ss[43] = 2250;
        ss[44] = 2700;
        ss[45] = 4000;
        nn1 = new double[num1];

        nn1[0] = 1000000;
        nn1[1] = 900000;
        nn1[2] = 800000;
        nn1[3] = 700000;
        nn1[4] = 600000;
        nn1[5] = 500000;
        nn1[6] = 400000;
        nn1[7] = 300000;
        nn1[8] = 200000;
        nn1[9] = 100000;
        nn1[10] = 90000;
        nn1[11] = 80000;
        nn1[12] = 70000;
        nn1[13] = 60000;
        nn1[14] = 50000;
        nn1[15] = 40000;
        nn1[16] = 30000;
        nn1[17] = 20000;
        nn1[18] = 10000;
        nn1[19] = 9000;
        nn1[20] = 8000;
        nn1[21] = 7000;
        nn1[22] = 6000;
        nn1[23] = 5000;
        nn1[24] = 4000;
        nn1[25] = 3000;
        nn1[26] = 2000;
        nn1[27] = 1000;
        nn1[28] = 900;
        nn1[29] = 800;
        nn1[30] = 700;
        nn1[31] = 600;
        nn1[32] = 500;
        nn1[33] = 400;
        nn1[34] = 300;
        nn1[35] = 200;
        nn1[36] = 100;
        nn1[37] = 90;
        nn1[38] = 80;
        nn1[39] = 70;
        nn1[40] = 60;
        nn1[41] = 50;
        nn1[42] = 40;
        nn1[43] = 30;
        nn1[44] = 20;
        nn1[45] = 10;

		sn1.SetData(ss , nn1);

		// New arrays are allocated for the second table so that sn1 keeps its own references.
		ss=new double[num2];

		ss[0]=136;
		ss[1]=138;
		ss[2]=140;
		ss[3]=142;
		ss[4]=145;
		ss[5]=152;
		ss[6]=155;
		ss[7]=158;
		ss[8]=165;
		ss[9]=180;
		ss[10]=182;
		ss[11]=185;
		ss[12]=190;
		ss[13]=195;
		ss[14]=202;
		ss[15]=210;
        ss[16] = 220;
        ss[17] = 245;
        ss[18] = 300;
        ss[19] = 304;
        ss[20] = 308;
        ss[21] = 312;
        ss[22] = 320;
        ss[23] = 330;
        ss[24] = 355;
        ss[25] = 380;
        ss[26] = 420;
        ss[27] = 540;
        ss[28] = 570;
        ss[29] = 590;
        ss[30] = 620;
        ss[31] = 650;
        ss[32] = 690;
        ss[33] = 740;
        ss[34] = 800;
        ss[35] = 900;
        ss[36] = 1180;
        ss[37] = 1230;
        ss[38] = 1310;
        ss[39] = 1380;
        ss[40] = 1450;
        ss[41] = 1550;
        ss[42] = 1700;
        ss[43] = 1900;
        ss[44] = 2200;
        ss[45] = 2900;

        nn1 = new double[num2];

        nn1[0] = 1000000;
        nn1[1] = 900000;
        nn1[2] = 800000;
        nn1[3] = 700000;
        nn1[4] = 600000;
        nn1[5] = 500000;
        nn1[6] = 400000;
        nn1[7] = 300000;
        nn1[8] = 200000;
        nn1[9] = 100000;
        nn1[10] = 90000;
        nn1[11] = 80000;
        nn1[12] = 70000;
        nn1[13] = 60000;
        nn1[14] = 50000;
        nn1[15] = 40000;
        nn1[16] = 30000;
        nn1[17] = 20000;
        nn1[18] = 10000;
        nn1[19] = 9000;
        nn1[20] = 8000;
        nn1[21] = 7000;
        nn1[22] = 6000;
        nn1[23] = 5000;
        nn1[24] = 4000;
        nn1[25] = 3000;
        nn1[26] = 2000;
        nn1[27] = 1000;
        nn1[28] = 900;
        nn1[29] = 800;
        nn1[30] = 700;
        nn1[31] = 600;
        nn1[32] = 500;
        nn1[33] = 400;
        nn1[34] = 300;
        nn1[35] = 200;
        nn1[36] = 100;
        nn1[37] = 90;
        nn1[38] = 80;
        nn1[39] = 70;
        nn1[40] = 60;
        nn1[41] = 50;
        nn1[42] = 40;
        nn1[43] = 30;
        nn1[44] = 20;
        nn1[45] = 10;
        sn2.SetData(ss , nn1);
	}
	/// <summary>
	/// The root of this function is the x whose two power terms sum to dE.
	/// </summary>
	private double f(double x)
	{
        return 89.08 / Math.Pow(x, 0.5414) + (0.6158 / Math.Pow(x, 0.0746)) - dE;
	}
	
//---------------	
	private double fd(double x)
	{
        // Derivative of f; dE is a constant and drops out.
        return -(89.08 * 0.5414 / Math.Pow(x, 1.5414)) + (-0.6158 * 0.0746 / Math.Pow(x, 1.0746));
	}
	public Csn()
	{
		sn1=new CInterp();
		sn2=new CInterp();

		num1=46;
		num2=46;

		sn1.Num=num1;
		sn2.Num=num2;
		TableSet();
	}
//-------------
	public double SN1(double s)
	{
		double x;

		// 85 is the first table entry. Smaller values give 1e9, so their reciprocal contributes
		// almost nothing, and values above 4000 are extrapolated along the last spline piece.
		if(s<85)
		{
			x=1.0e9;
		}
		else
		{
        	// Example: 87.5 lies between 87 and 88, giving 750000 (the midpoint of 800000 and
        	// 700000) plus a curvature term from the second derivatives.
        	x=sn1.Spline(s);
		}
		return x;
	}
//---------
	public double SN2(double s)
	{
		double x;

		// Same cutoff rule as SN1, matching 136, the first entry of the second table. Values above
		// 2900 are extrapolated.
		if(s<136)
		{
			x=1.0e9;
		}
		else
		{
	       	x=sn2.Spline(s);
		}
		return x;
	}
//--------------
	public double SN3(double s)
	{
		double x0;
		double x;
		int i;
		double s1,error,eps;
		eps=0.0001;
		// Newton iteration starting from 500 runs at most 1000 steps and stops once the relative
		// step falls below 1e-4.
		dE=s*100;
		x0=5e2;
		for(i=0; i<1000;i++)
		{
           	s1=x0-f(x0)/fd(x0);
			error=Math.Abs((s1-x0)/x0);
			// On convergence x0 is the value before the last step, not s1. If no step converges,
			// the value after the final step is used.
			if(error<eps)
			{
				break;
			}
			else
			{
				x0=s1;
			}
		}
		// The result is the solved x divided by 5.
		x=x0/5.0;
		return x;
	}
}
