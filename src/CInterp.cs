/*
 * Interpolates through a table of points that SetData, SetX and SetY hand over by reference, and
 * whose length must match Num. Lagrange evaluates the full polynomial through every point. Spline
 * rebuilds cubic-spline second derivatives on each call and evaluates the piece that brackets the
 * query.
 */
using System.Windows.Forms;

class CInterp
{
	private double[] x;
	private double[] y;
	private double  yp1;
	private double  ypn;
	private int num;
	public CInterp()
	{
		// 1e30 is above the 9.9e29 test in Spline, so both ends default to a zero second
		// derivative.
		ypn=1.0e30;
		yp1=1.0e30;
	}
//------------
	public int Num
	{
		get{return num;}
		// Reallocates empty arrays and sets the count that Spline and Lagrange loop over. SetData
		// afterwards replaces the arrays but not num, so the supplied arrays must have exactly
		// this length.
		set{x=new double[value]; y=new double[value]; num=value;}
	}	
//----------
	public double Lagrange(double xi)
	{
		int i,j;
		double[] ll=null;

		ll=new double[num];

		for (i=0;i<num;i++)
		{
			ll[i]=1.0;
		}

		for (i=0;i<num;i++)
		{
			for (j=0;j<num;j++)
			{
				if (i!=j)
				{
					// Two equal x values make this denominator zero, which yields infinity or NaN
					// rather than an exception.
					ll[i]*=(xi-x[j])/(x[i]-x[j]);
				}
			}
		}

		double y1=0.0;

		for (i=0;i<num;i++)
		{
			y1+=ll[i]*y[i];
		}

		return y1;

	}	
//---------
	public double Spline(double xi)
	{
		int i;
        double[] y1=null;
        double[] y2=null;
        int j,k;
        double h,a,b,sa,c,sb;
        double ds;
        int n;

		y1=new double[num];
        y2=new double[num];

      // x must increase strictly and hold at least two points, since x[1] is read here. y1 holds
      // forward-elimination terms and y2 the second derivatives.
      if (yp1 > 9.9e29)
	  {
		y1[0]=0.0;
		y2[0]=0.0;
	  }

      else
      {
        y2[0] = -0.5;
        y1[0] = (3.0 / (x[1] - x[0])) * ((y[1] - y[0]) / (x[1] - x[0]) - yp1);
       }

      for (i = 1; i <= num-2; i++)
      {
         sa = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
         sb = (sa * y2[i - 1]) + 2.0;
         y2[i] = (sa - 1.0) / sb;
         y1[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
         y1[i] = (6.0 * y1[i] / (x[i + 1] - x[i - 1]) - sa * y1[i - 1]) / sb;
      }

      if (ypn > 9.9e29)
	 {
        a = 0.0;
        b = a;
	 }
	  else
	  {
		b = 0.5;
        a = (3.0 / (x[num-1] - x[num-2])) * (ypn - (y[num-1] - y[num-2]) / (x[num-1] - x[num-2]));
        }

      // With a = b = 0 this is 0, the natural end condition.
      y2[num-1] = (a - b * y1[num-2]) / (b * y2[num-2] + 1.0);
      for (k = num-2; k >= 0; k--)
      {
         y2[k] = y2[k] * y2[k + 1] + y1[k];
      }

      j = 0;
      i = num-1;
        // Bisection leaves x[j] <= xi < x[i]. A query outside the table stays in the first or last
        // interval, so that end cubic is extrapolated. Example: x = 85,86,87,88 and xi = 87.5 ends
        // with j = 2, i = 3.
        while (i - j > 1)
        {
           n = (i + j) >> 1;
           if (x[n] > xi) i = n; else j = n;
        }

		h=x[i]-x[j];
      	a = (x[i] - xi) / h;
      	b = (xi - x[j]) / h;
        ds=(a*y[j] + b * y[i] + ((a * a * a - a) * y2[j] + (b * b * b - b) * y2[i]) * (h * h) / 6.0);
        return ds;
	}	
//------------
	public void SetData(double[] xi , double[] yi)
	{
		x=xi;
		y=yi;
	}
//----------
	public void SetX(double[] xi)
	{
		x=xi;
	}
//-----------
	public void SetY(double[] yi)
	{
		y=yi;
	}
	/// <summary>
	/// Writes into the caller's array once SetData or SetY has shared it.
	/// </summary>
	public void SetYP(int n , double yd)
	{
		y[n]=yd;
	}	
}
