using System;
using Xunit;

public class CWaveTests
{
	// Feeds samples the way Form1's 実行1 does, then extracts the peaks.
	private static CWave Load(params double[] samples)
	{
		CWave wave=new CWave();
		wave.NumSet(samples.Length);
		wave.DtSet(0.01);
		for(int n=0;n<samples.Length;n++)
		{
			wave.DataSet(n,samples[n]);
		}
		wave.PeakCalc();
		return wave;
	}

	[Fact]
	public void PeakCalcGivesParabolaVertexOncePerTurningPoint()
	{
		// The run 3,3,3 is one sample; the turning triples are (1,3,2) and (2,-1,0).
		CWave wave=Load(0,1,3,3,3,2,-1,0);

		Assert.Equal(2,wave.PeakNum());
		// a=-1.5, b=0.5, c=3: c-b*b/(4a)=3+1/24.
		Assert.Equal(3.0+1.0/24.0,wave.PeakData(0),12);
		// a=2, b=-1, c=-1: c-b*b/(4a)=-1.125.
		Assert.Equal(-1.125,wave.PeakData(1),12);
	}

	[Fact]
	public void HloopClosesTheInnerCycleAndKeepsTheResidualExtremes()
	{
		// Symmetric neighbours make each vertex the sample itself: peaks 5,-5,3,1,4,-4.
		CWave wave=Load(0,5,0,-5,0,2,3,2,1,2,4,2,0,-4,0);
		wave.hloop();

		Assert.Equal(1,wave.RangeNum());
		Assert.Equal(2.0,wave.RangeData(0));
		Assert.Equal(2.0,wave.MeanData(0));
		Assert.Equal(4,wave.HanpaNum());
		Assert.Equal(new double[]{5,-5,4,-4},new[]{wave.HanpaData(0),wave.HanpaData(1),wave.HanpaData(2),wave.HanpaData(3)});
	}

	[Fact]
	public void EachCurveSumsTheClosedCycleAndTheResidualHalfCycle()
	{
		// Peaks r,0,r: one closed cycle of range r and r left over as a half cycle.
		double r=185.0/(2.07e5/2);
		CWave wave=Load(r/2,r,r/2,0,r/2,r,r/2);
		wave.hloop();

		// Amplitude 185 is tabulated at 30000 cycles for the first curve and 80000 for the second.
		Assert.Equal(1.0/30000+0.5/30000,wave.EvalD(),12);
		Assert.Equal(1.0/80000+0.5/80000,wave.EvalD2(),12);
		// NUPEC: damage is 1.5*5/N, where N solves the formula at r in percent.
		double n=7.5/wave.EvalD3();
		Assert.Equal(r*100,89.08/Math.Pow(n,0.5414)+0.6158/Math.Pow(n,0.0746),6);

		// Residual peaks a,b are half cycles from zero to a and from a to b: amplitudes 145 and 330.
		double a=145.0/(2.07e5/2);
		double b=-185.0/(2.07e5/2);
		wave=Load(0,a,0,b,0);
		wave.hloop();
		Assert.Equal(0.5/60000+0.5/5000,wave.EvalD(),12);
		Assert.Equal(0.5/600000+0.5/5000,wave.EvalD2(),12);
		Csn sn=new Csn();
		Assert.Equal(0.5/sn.SN3(a)+0.5/sn.SN3(a-b),wave.EvalD3(),12);
	}

	[Fact]
	public void AmplitudeBelowTheTableCountsOneBillionCycles()
	{
		Csn sn=new Csn();

		Assert.Equal(1.0e9,sn.SN1(84.99));
		Assert.Equal(1.0e6,sn.SN1(85),6);
		Assert.Equal(1.0e9,sn.SN2(135.99));
		Assert.Equal(1.0e6,sn.SN2(136),6);
	}
}
