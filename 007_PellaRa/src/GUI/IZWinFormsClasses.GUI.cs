/*
 * Provides GUI helpers for a table and join designer: a component that computes the row count of
 * each table on a worker thread and reports progress through events, carriers for drag-and-drop
 * payloads, and a helper that draws a join between two table panels and builds its tooltip. In
 * CalcNumRowsManager, Start launches Run on a new thread. Run raises Started, then handles the
 * tables one by one, raising Progress after each, and raises Finished at the end. Stop sets a flag
 * that Run checks after each event, and Join waits for the thread and clears it so Start can be
 * called again. In DataJoinDrawInfo, both panel properties must be set before Draw runs, and
 * GraphicsPath holds a value only once Draw has built it.
 */
using System ;
using System.Data ;
using System.Data.Common;
using System.Data.SqlClient ;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;
using System.Text ;
using System.Threading ;
using System.Windows.Forms ;
using Microsoft.Win32 ;

using IZLocalization ;
using PrinoNex ;
using IZWinForms ;

using PellaRa.DataLayer ;

namespace PellaRa.GUI
{
/*
 **************************************************************** 
 * CalcNumRowsManager
 **************************************************************** 
 */
	public class CalcNumRowsManager : Component, IIZProgressDialogConsumer
	{
		/// <summary>
		/// Tables to count; each item's NumCalculatedRows is written from the worker thread, not
		/// the UI thread.
		/// </summary>
		private DataTableInfoList m_lstDataTableInfo ;

		private int m_nMinimum ;
		private int m_nMaximum = 100 ;
		private int m_nStep = 10 ;
		
		/// <summary>
		/// Starts at Minimum and grows by Step per table with no clamp, so with the defaults and 12
		/// tables it ends at 120, past Maximum.
		/// </summary>
		private int m_nPosition ;
		
		private Thread workerThread ;
		/// <summary>
		/// Written by Stop on the caller's thread and read by Run on the worker thread; Run resets
		/// it to false on entry, so a Stop issued before Run begins is lost.
		/// </summary>
		private bool m_fCancelled ;

		public CalcNumRowsManager(DataTableInfoList _lstDataTableInfo)
		{
			m_lstDataTableInfo = _lstDataTableInfo ;
		}

		[DefaultValue(0), Description("Minimum progress value."), Category("Progress")]
		public int Minimum
		{
			get
			{
				return m_nMinimum;
			}

			set
			{
				m_nMinimum = value;
			}
		}

		[DefaultValue(100), Description("Maximum progress value."), Category("Progress")]
		public int Maximum
		{
			get
			{
				return m_nMaximum;
			}

			set
			{
				m_nMaximum = value;
			}
		}

		[DefaultValue(10), Description("Progress increment step value."), Category("Progress")]
		public int Step
		{
			get
			{
				return m_nStep;
			}
			set
			{
				m_nStep = value;
			}
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Position
		{
			get
			{
				return m_nPosition;
			}
		}

		[Category("Progress")]
		public event ProgressEventHandler Started;

		/// <summary>
		/// Reads Started once into a local, then calls each subscriber separately. A target
		/// implementing ISynchronizeInvoke that needs it (such as a Control) gets the call through
		/// Invoke, which blocks the worker until the UI thread has run it. An exception from one
		/// handler is swallowed, so it neither skips later handlers nor ends the worker thread.
		/// </summary>
		protected virtual void OnStarted(ProgressEventArgs e)
		{
		    ProgressEventHandler ev = Started ;
		    if (ev != null)
		    {
		        foreach (ProgressEventHandler handler in ev.GetInvocationList())
		        {
		            ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;

		            try
		            {
		                if (target != null && target.InvokeRequired)
		                    target.Invoke(handler, new object[] { this, e });
		                else
		                    handler(this, e);
		            }
		            catch { }
		        }
		    }
		}

		[Category("Progress")]
		public event ProgressEventHandler Progress;

		/// <summary>
		/// Same dispatch rules as OnStarted: marshalled through Invoke where required, and each
		/// handler's exceptions are swallowed.
		/// </summary>
		protected virtual void OnProgress(ProgressEventArgs e)
		{
		    ProgressEventHandler ev = Progress ;
		    if (ev != null)
		    {
		        foreach (ProgressEventHandler handler in ev.GetInvocationList())
		        {
		            ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
		            
		            try
		            {
		                if (target != null && target.InvokeRequired)
		                    target.Invoke(handler, new object[] { this, e });
		                else
		                    handler(this, e);
		            }
		            catch { }
		        }
		    }
		}

		[Category("Progress")]
		public event ProgressEventHandler Finished;

		/// <summary>
		/// Same dispatch rules as OnStarted; raised only when Run was not cancelled.
		/// </summary>
		protected virtual void OnFinished(ProgressEventArgs e)
		{
		    ProgressEventHandler ev = Finished ;
		    if (ev != null)
		    {
		        foreach (ProgressEventHandler handler in ev.GetInvocationList())
		        {
		            ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;

		            try
		            {
		                if (target != null && target.InvokeRequired)
		                    target.Invoke(handler, new object[] { this, e });
		                else
		                    handler(this, e);
		            }
		            catch {}
		        }
		    }
		}
		
		private void Run()
		{
			m_fCancelled = false ;
			
			// Bounds are copied once so every event of this run carries the same Minimum, Maximum
			// and Step, even if the properties change meanwhile.
			int nMinimum = m_nMinimum ;
			int nMaximum = m_nMaximum ;
			int nStep    = m_nStep ;
		
			m_nPosition = m_nMinimum ;
			
			ProgressEventArgs args = new ProgressEventArgs(nMinimum, nMaximum, nStep, m_nPosition, "") ;
			OnStarted(args);
			
			// A Started handler may already have called Stop; returning here means neither
			// Progress nor Finished is raised.
			if (m_fCancelled)
				return ;
			
			foreach (DataTableInfo infoDataTable in m_lstDataTableInfo)
			{
				// Each table is counted synchronously on the worker thread, so a Stop takes effect
				// only after the current count returns.
				infoDataTable.NumCalculatedRows = infoDataTable.CalcNumRows() ;
				
				m_nPosition += m_nStep;

				// The localized format string receives the table name as its single argument.
				string strText = string.Format(IZResourceManager.GetString("Database.GetNumRowsOfTable"), infoDataTable.DataTableName) ;

				args = new ProgressEventArgs(nMinimum, nMaximum, nStep, m_nPosition, strText);

				OnProgress(args);

				// Checked after the Progress event, so a handler that calls Stop ends the loop
				// before the next table.
				if (m_fCancelled)
					return;
			}			
			args = new ProgressEventArgs(nMinimum, nMaximum, nStep, m_nPosition, "");

			OnFinished(args);
		}

		/// <summary>
		/// A thread that was never joined blocks a restart, so Join must be called after each run
		/// before Start is called again.
		/// </summary>
		public void Start()
		{
			if (workerThread != null)
				throw new InvalidOperationException("WorkerThread is already in use");

			lock(this)
			{
				workerThread = new Thread(new ThreadStart(Run));
				workerThread.Start();
			}
		}

		/// <summary>
		/// Only requests cancellation; it does not wait, and Join is still needed to release the
		/// thread.
		/// </summary>
		public void Stop()
		{
			m_fCancelled = true;
		}

		/// <summary>
		/// Blocks until Run returns, whether it finished or was cancelled, then clears the thread
		/// so Start may be called again.
		/// </summary>
		public void Join()
		{
			if (workerThread == null)
				throw new InvalidOperationException("Cannot join an idle WorkerThread");
           
			lock(this)
			{
				workerThread.Join();
				workerThread = null;
			}
		}
	}

/*
 **************************************************************** 
 * DataJoinDragDropItem
 **************************************************************** 
 */
	public class DataJoinDragDropItem
	{
		/// <summary>
		/// Describes a column being dragged: its table, the column itself, and the panel it came
		/// from.
		/// </summary>
		private IDataTableInfo		m_infoDataTable ;
		private IDataColumnInfo		m_infoDataColumn ;
		private DataTableViewPanelForm m_frmDataTableViewPanel ;
		
		public DataJoinDragDropItem()
		{
		}

		public IDataTableInfo DataTableInfo
		{
			get
			{
				return m_infoDataTable ;
			}
			set
			{
				m_infoDataTable = value ;
			}
		}
		
		public IDataColumnInfo DataColumnInfo
		{
			get
			{
				return m_infoDataColumn ;
			}
			set
			{
				m_infoDataColumn = value ;
			}
		}
		
		public DataTableViewPanelForm DataTableViewPanelForm
		{
			get
			{
				return m_frmDataTableViewPanel ;
			}
			set
			{
				m_frmDataTableViewPanel = value ;
			}
		}
	}
	
/*
 **************************************************************** 
 * DataJoinDrawInfo
 **************************************************************** 
 */
	public class DataJoinDrawInfo
	{
		public DataJoinDrawInfo(IDataJoinInfo dataJoin, DataJoinInfoItem joinInfoItem)
		{
			DataJoinInfo = dataJoin ;
			JoinInfoItem = joinInfoItem ;
		}
		
		public void Draw(Graphics _g)
		{
			try
			{
				// Which panel lies further left decides the side each connector leaves from; the
				// flag is passed negated to the secondary panel.
				bool fPrimaryLeft = (DataTableViewPanelFormPrimary.Location.X < DataTableViewPanelFormSecondary.Location.X) ;
				
				// A 16-pixel horizontal stub leaves each anchor toward the other panel.
				int dx = (fPrimaryLeft ? 16 : -16) ;
			
				using (Pen pen = new Pen(Color.Black, 2))
				{
					Point ptStart = DataTableViewPanelFormPrimary.GetJoinAnchorPoint(JoinInfoItem.KeyColumnPrimary, fPrimaryLeft) ;
					Point ptEnd   = DataTableViewPanelFormSecondary.GetJoinAnchorPoint(JoinInfoItem.KeyColumnSecondary, !fPrimaryLeft) ;
			
					// Three segments: a stub out, a diagonal, and a stub in. For start (100,50),
					// end (300,80) with the primary on the left, they run (100,50)-(116,50),
					// (116,50)-(284,80) and (284,80)-(300,80).
					_g.DrawLine(pen, ptStart.X, ptStart.Y, ptStart.X + dx, ptStart.Y) ;
					_g.DrawLine(pen, ptStart.X + dx, ptStart.Y, ptEnd.X -dx, ptEnd.Y) ;
					_g.DrawLine(pen, ptEnd.X -dx, ptEnd.Y, ptEnd.X, ptEnd.Y) ;
			
					// Each Draw replaces the stored path with one at the current panel positions.
					GraphicsPath = CreateGraphicsPath(ptStart, ptEnd, fPrimaryLeft) ;
				
					// A join is drawn in blue when it is an JalvoNix join or when the manager
					// handles all joins that way. Otherwise it is drawn in silver.
					bool fEmphasize = (DataJoinInfo.IsJalvoNixJoin || DataJoinInfo.JoinDesignerManager.ManageAllJoinsByJalvoNix) ;
				
					_g.FillPath(new SolidBrush(fEmphasize ? Color.Blue : Color.Silver), GraphicsPath) ;
					_g.DrawPath(new Pen(Color.Black, 1), GraphicsPath) ;
				}
			}
			catch (Exception exc)
			{
				string strText = exc.Message ;

				IZDumpManager.DumpException(exc) ;
			}
		}

		/// <summary>
		/// Builds a diamond with 10-pixel half-extents at the midpoint of the anchors. For (100,50)
		/// and (300,80) the midpoint is (200,65), with corners (190,65), (200,55), (210,65) and
		/// (200,75). Outer joins add a figure over one or both halves of the 20-by-20 square around
		/// it. The path keeps the default alternate fill mode, so wherever figures overlap the fill
		/// alternates.
		/// </summary>
		public GraphicsPath CreateGraphicsPath(Point _ptStart, Point _ptEnd, bool _fFirstToSecond)
		{
			GraphicsPath path = new GraphicsPath() ;
			
			int nWidth  = 10 ;
			int nHeight = 10 ;
			
			Point ptMid = new Point( (_ptStart.X + _ptEnd.X)/2, (_ptStart.Y + _ptEnd.Y)/2) ;
                             
			Point[] pointlist1 = new Point[4];
			pointlist1[0] = new Point(ptMid.X -nWidth,  ptMid.Y) ;
			pointlist1[1] = new Point(ptMid.X,          ptMid.Y -nHeight) ;
			pointlist1[2] = new Point(ptMid.X +nWidth,  ptMid.Y) ;
			pointlist1[3] = new Point(ptMid.X,          ptMid.Y +nHeight) ;
			path.AddPolygon(pointlist1) ;
			
			// The left-half figure is added for Full joins, and for the join side facing left:
			// Left when the primary panel is on the left, Right when the primary is on the right.
			if (DataJoinInfo.JoinType == JoinType.Full ||
				(_fFirstToSecond && DataJoinInfo.JoinType == JoinType.Left) ||
				(!_fFirstToSecond && DataJoinInfo.JoinType == JoinType.Right))
			{
				Point[] pointlist2 = new Point[6];
				pointlist2[0] = new Point(ptMid.X,         ptMid.Y -nHeight) ;
				pointlist2[1] = new Point(ptMid.X -nWidth, ptMid.Y -nHeight) ;
				pointlist2[2] = new Point(ptMid.X -nWidth, ptMid.Y +nHeight) ;
				pointlist2[3] = new Point(ptMid.X        , ptMid.Y +nHeight) ;
				pointlist2[4] = new Point(ptMid.X -nWidth, ptMid.Y) ;
				pointlist2[5] = new Point(ptMid.X,         ptMid.Y -nHeight) ;
				path.AddPolygon(pointlist2) ;
			}
			                              
			// The right-half figure mirrors this: Full, Right with the primary on the left, or
			// Left with the primary on the right.
			if (DataJoinInfo.JoinType == JoinType.Full ||
				(_fFirstToSecond && DataJoinInfo.JoinType == JoinType.Right) ||
				(!_fFirstToSecond && DataJoinInfo.JoinType == JoinType.Left))
			{
				Point[] pointlist3 = new Point[6];
				pointlist3[0] = new Point(ptMid.X,         ptMid.Y -nHeight) ;
				pointlist3[1] = new Point(ptMid.X +nWidth, ptMid.Y -nHeight) ;
				pointlist3[2] = new Point(ptMid.X +nWidth, ptMid.Y +nHeight) ;
				pointlist3[3] = new Point(ptMid.X        , ptMid.Y +nHeight) ;
				pointlist3[4] = new Point(ptMid.X +nWidth, ptMid.Y) ;
				pointlist3[5] = new Point(ptMid.X,         ptMid.Y -nHeight) ;
				path.AddPolygon(pointlist3) ;
			}       
			                        
			return path ;
		}

		/// <summary>
		/// Builds text such as "LEFT JOIN: Orders.Id = Items.OrderId". For an JalvoNix join,
		/// "JALVONIX" is put directly in front of the kind. An unknown join kind adds no kind word.
		/// If a lookup fails, the text built so far is returned.
		/// </summary>
		public string  TooltipText
		{
			get
			{
				string strText = string.Empty ;
				
				if (DataJoinInfo.IsJalvoNixJoin)
				{
					strText = "JALVONIX" ;
				}
			
				try
				{
					switch (DataJoinInfo.JoinType)
					{
						case JoinType.Left:
							strText += "LEFT" ;
							break ;
						case JoinType.Right:
							strText += "RIGHT" ;
							break ;
						case JoinType.Full:
							strText += "FULL" ;
							break ;
						case JoinType.Inner:
							strText += "INNER" ;
							break ;
						default:
							break ;
					}

					// Appended even when the kind matched no case, so an unknown kind yields text
					// beginning with " JOIN: ".
					strText += " JOIN: " ;

					// Table names come from the join, while column names come from this item's key
					// columns.
					strText += DataJoinInfo.DataTableInfoPrimary.DataTableName ;
					strText += "." ;
					strText += JoinInfoItem.KeyColumnPrimary.ColumnName ;
					strText += " = " ;
					strText += DataJoinInfo.DataTableInfoSecondary.DataTableName + ".";
					strText += JoinInfoItem.KeyColumnSecondary.ColumnName ;
				}
				catch (Exception exc)
				{
					string strError = exc.Message ;
					
					IZDumpManager.DumpException(exc) ;
				}
				return strText ;
			}
		}

		/// <summary>
		/// Null until Draw has reached the point where it builds the path; a Draw that throws
		/// earlier leaves the previous value in place.
		/// </summary>
		public GraphicsPath GraphicsPath
		{
			get ;
			private set ;
		}

		/// <summary>
		/// Must be set before Draw; a null panel throws inside Draw, where the exception is dumped
		/// and nothing further is drawn.
		/// </summary>
		public DataTableViewPanelForm DataTableViewPanelFormPrimary
		{
			get;
			set ;
		}
		
		public DataTableViewPanelForm DataTableViewPanelFormSecondary 
		{
			get;
			set ;
		}
		
		/// <summary>
		/// Get-only and set once in the constructor, as is JoinInfoItem.
		/// </summary>
		public IDataJoinInfo DataJoinInfo
		{
			get; 
		}
		
		public DataJoinInfoItem JoinInfoItem
		{
			get;
		}
	}

/*
 **************************************************************** 
 * DataTableDragDropItem
 **************************************************************** 
 */
	public class DataTableDragDropItem
	{
		/// <summary>
		/// Describes a table being dragged together with the data source it belongs to.
		/// </summary>
		IDataSourceInfo m_infoDataSource ;
		IDataTableInfo m_infoDataTable ;

		public DataTableDragDropItem()
		{
		}

		public IDataSourceInfo DataSourceInfo
		{
			get
			{
				return m_infoDataSource ;
			}
			set
			{
				m_infoDataSource = value ;
			}
		}
		
		public IDataTableInfo DataTableInfo
		{
			get
			{
				return m_infoDataTable ;
			}
			set
			{
				m_infoDataTable = value ;
			}
		}
		
		public Control ControlToRepaint
		{
			get;
			set ;
		}
	}
}
