/*
 * Draws a 32×32 tray icon of the moon. It paints a dark disc, then sets lit pixels wherever a
 * simple sphere-lighting test is positive, then adds faint markings in Photo style.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using MoonPhase3000.Models;
namespace MoonPhase3000.Services;
 static class MoonIconRenderer{
 [DllImport("user32.dll")] private static extern bool DestroyIcon(IntPtr hIcon);
 public static Icon Create(double phaseFraction,bool southern = false, MoonAppearance appearance = MoonAppearance.Photo){
 using var bmp=new Bitmap(32,32,System.Drawing.Imaging.PixelFormat.Format32bppArgb);using var g=Graphics.FromImage(bmp);g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.AntiAlias;g.Clear(Color.Transparent);
 var rect=new RectangleF(2,2,28,28);Color darkColor=appearance==MoonAppearance.Photo?Color.FromArgb(255,31,34,39):Color.Black;Color litColor=appearance==MoonAppearance.Photo?Color.FromArgb(255,230,225,190):Color.White;using var dark=new SolidBrush(darkColor);g.FillEllipse(dark,rect);
 double angle=2*Math.PI*phaseFraction;bool waxing=phaseFraction<.5;if(southern)waxing=!waxing;
 // Each pixel is mapped onto a unit disc, with nx running from -1 at x=2. A fraction of 0.25 gives
 // sin 1 and cos 0, which lights the right half. A fraction of 0 lights nothing. A fraction of 0.5
 // lights the whole disc except its rim.
 for(int y=2;y<30;y++)for(int x=2;x<30;x++){double nx=(x-16)/14.0,ny=(y-16)/14.0,d=nx*nx+ny*ny;if(d>1)continue;double nz=Math.Sqrt(1-d);double sin=Math.Sin(angle),cos=-Math.Cos(angle);double terminator=(waxing?1:-1)*nx*Math.Abs(sin)+nz*cos;if(terminator>0)bmp.SetPixel(x,y,litColor);}
 if(appearance==MoonAppearance.Photo){using var marking=new Pen(Color.FromArgb(75,120,112,90),1);g.DrawEllipse(marking,7,8,5,4);g.DrawEllipse(marking,18,18,6,5);g.DrawEllipse(marking,16,7,3,3);} 
 // Icon.FromHandle does not own the HICON, so the clone is returned and the handle is freed.
 IntPtr h=bmp.GetHicon();try{using var native=Icon.FromHandle(h);return (Icon)native.Clone();}finally{DestroyIcon(h);} }
}
