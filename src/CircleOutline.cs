/*
 * Draws a soft outline around a UI graphic by stamping tinted copies of its mesh on concentric
 * elliptical rings. Ring k sits k/circleCount of the way out to effectDistance. Each ring takes
 * sampleIncrement more copies than the one inside it, so wider outlines cost more vertices.
 * Changing a setting through its property marks the graphic's vertices dirty, so the base class
 * rebuilds the mesh and calls ModifyVertices again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleOutline : ModifiedShadow
{
   /// <summary>
   /// Values set straight on these serialized fields from the Inspector skip the minimums that the
   /// properties below enforce.
   /// </summary>
   [SerializeField]
   private int m_circleCount = 2;            //扩展的圈数(circle count), 该值越大，描边越宽。
   [SerializeField]
   private int m_firstSample = 4;                    //由内向外的第一个圈的采样数(sample count of first circle, use 8 when circleCount > 2) (该值越小，描边越细。经测试，该值最小可以设置成4 ，即最多四个方向扩展描边，并且我觉得该值不需暴露给用户去设置，本身用户不好理解，设置成4即可。
 
   [SerializeField]
   private int m_sampleIncrement = 2;    //其余每个圈要额外增加的采样数(2 * m_circleCount).(该值越小，描边数量月多)
   
   /// circle count
   public int circleCount
   {
       get { return m_circleCount; }
       set
       {
           m_circleCount = Mathf.Max(value, 1);
           if (graphic != null)
               graphic.SetVerticesDirty(); //这个函数是public的，可通过调用它天将图形标记为脏数据，从而重新绘制。这里是所需要的。
       }
   }
 
   public int firstSample
   {
       get { return m_firstSample; }
       set
       {
           m_firstSample = Mathf.Max(value, 2);       //限制值最小为2 ，貌似4 也可以（4 个方向扩展描边），4 是极限数值？再小就无法形成圈了吗？
           if (graphic != null)
               graphic.SetVerticesDirty();
       }
   }
 
   public int sampleIncrement
   {
       get { return m_sampleIncrement; }
       set
       {
           m_sampleIncrement = Mathf.Max(value, 1);
           if (graphic != null)
               graphic.SetVerticesDirty();
       }
   }
   
   /// Create the outline for the mesh.
   /// <param name="verts">将要向量池数据.</param>
   public override void ModifyVertices(List<UIVertex> verts)
   {
       if (!IsActive())
       {
           return;
       }
       //顶点数有多少,所有圈的每个顶点扩展的个数加起来有多少,n*(2*n)是求等差数列圈数和的公式,还要算上原图形的顶点数,但numVertice的结果就不再只是顶点数了
       int numVertices = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;
       // Each copy duplicates the whole input, plus one set for the original, so a 6-vertex quad
       // with 10 copies needs 66 slots. ApplyShadow from Unity's Shadow turns the range from start
       // to end into an offset copy in effectColor and appends the untouched vertices after it.
       // Advancing start by the original count keeps the original mesh at the tail, so it is drawn
       // last, above every copy.
       int nCount = verts.Count * (numVertices + 1);
       if (verts.Capacity < nCount )
       {
           verts.Capacity = nCount ;
       }
 
       //顶点数
       int nVertexNum = verts.Count;
       //存放扩展后的顶点的个数
       int nAllVertNum = 0;
       //以角度值为增量来扩展顶点,计算下一点的位置是每次*采样数,每一轮循环的新加的角度
       int nSampleCount = m_firstSample; 
       
       float xSpace = effectDistance.x / circleCount;  //计算x轴方向上，每圈原始边缘往外扩展的步长
       float ySpace = effectDistance.y / circleCount;  //计算y轴方向上，每圈原始边缘往外扩展的步长
       //以圈为增量来扩展顶点
       for (int k = 1; k <= m_circleCount; k++)
       {
           float xDelta = xSpace * k;                      //如果扩展3 圈，那么：第1 圈向外扩展则为 xDelta=1*xSpace，第2圈为：xDelta = 2 * xSpace，第3圈为：xDelta = 3 * xSpace
           float yDelta = ySpace * k;                      //同上
           //单位圆步长
           float fYStep = Mathf.PI * 2 / nSampleCount;     //计算一圈上，传进来的画布Image每个点之间的角度步长
           // For ring 1 with 4 samples, the step is 90 degrees and the start is 45, which gives
           // diagonal offsets; ring 2 with 6 samples starts at 0 and steps by 60.
           float fStartRad = k % 2 * fYStep * 0.5f;        //从0 到圆周率的角度值之内，计算需要采样几行，每一行朝哪里扩展采样（即找出圆周上的那一点）。乘0.5是为了使奇偶圈不对准。如果直接乘0（形成不了圈）或者1,则第一个扩展出来的圈和第三个既然对齐了，看起来就成了扩展了两圈
           //以角度为增量来扩展顶点
           for (int i = 0; i < nSampleCount; i++)
           {
               //扩展后的顶点要累加的
               int nFullVertNum = nAllVertNum + nVertexNum;
               //执行扩展，添加相应的点,设置和原图形的距离值，每次调用都会计算出最新的，所以看起来是动态的
               ApplyShadow(verts, effectColor, nAllVertNum, nFullVertNum, xDelta * Mathf.Cos(fStartRad), yDelta * Mathf.Sin(fStartRad));
               //新的一轮顶点样本开始,(sample数越大，每一轮计算扩展的顶点具体位置越细,确实对每轮圈看起来美观影响不大，主要是最后一个公式nSampleCount += m_sampleIncrement)
               nAllVertNum = nFullVertNum;
               //单位圆里角度值增加
               fStartRad += fYStep;
           }
           //每圈的采样数策略值
           nSampleCount += m_sampleIncrement;
       }
   }
}
