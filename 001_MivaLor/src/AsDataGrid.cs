using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace MivaLor
{
	/// <summary>
	/// DataGrid with a right-click menu and Ctrl+V to copy selected rows as tab-separated text and
	/// paste such text back starting at the first selected row.
	/// </summary>
	public class AsDataGrid : System.Windows.Forms.DataGrid
	{	
		// Dichiarazione MenuItems
		private System.Windows.Forms.MenuItem mnuCopia;
		private System.Windows.Forms.MenuItem mnuIncolla;

		public AsDataGrid()
		{
			this.mnuCopia = new System.Windows.Forms.MenuItem();
			this.mnuIncolla = new System.Windows.Forms.MenuItem();
			
			// Menu Copia
			this.mnuCopia.Index = 0;
			this.mnuCopia.Text = "Copia tabella";						
			this.mnuCopia.Click += new System.EventHandler(this.mnuCopia_Click);
			
			// Menu Incolla
			this.mnuIncolla.Index = 0;
			this.mnuIncolla.Text = "Incolla tabella";
			this.mnuIncolla.Click += new System.EventHandler(this.mnuIncolla_Click);
			
			// Aggiungo le voci al menu contestuale
			this.ContextMenu = new System.Windows.Forms.ContextMenu (new System.Windows.Forms.MenuItem[] {mnuCopia,mnuIncolla});
			this.ContextMenu.Popup+=new System.EventHandler(this.ContextMenu_Popup);

		}
		
		// A right mouse button release shows the context menu at the cursor: the control does it
		// for its ContextMenu, so the grid shows it no second time.
		
		private void ContextMenu_Popup(object sender, System.EventArgs e)
		{
			// rendi visibili gli item
			this.mnuCopia.Visible=true; 
			this.mnuIncolla.Visible=true;
				
			// rendi non disponibile il paste se la relativa origine dati di tipo DataView 
			// non consente la creazione di nuove righe, l'editing o se è in lettura
			BindingManagerBase bd=this.BindingContext[this.DataSource,this.DataMember];
			// Pasting needs the bound DataView to allow both new rows and edits; an empty source
			// offers paste whenever the grid is not read-only. bd.Current is cast to DataRowView,
			// so a non-DataView source throws here.
			if(bd.Count>0)
			{
				DataRowView hisView=(DataRowView)bd.Current;
				if(hisView.DataView.AllowNew && hisView.DataView.AllowEdit & !this.ReadOnly) this.mnuIncolla.Enabled=true;
				else this.mnuIncolla.Enabled=false;
			}
			else
			{
				if(!this.ReadOnly)this.mnuIncolla.Enabled=true;
				else this.mnuIncolla.Enabled=false;
			}
		}

		private void mnuCopia_Click(object sender, System.EventArgs e)
		{
			// Each item is hidden after use and shown again by the next Popup.
			this.mnuCopia.Visible= false;
			CopiaValoriTabella();
		}
		
		private void mnuIncolla_Click(object sender, System.EventArgs e)
		{
			this.mnuIncolla.Visible=false;
			IncollaValoriTabella();
		}
		
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			// Rileva la pressione del tasti CTRL e V contemporaneamente
			if(e.Control==true && e.KeyCode==System.Windows.Forms.Keys.V)
			{
				IncollaValoriTabella();
			}

			base.OnKeyUp(e);
		}		

		private void CopiaValoriTabella()
		{
			try
			{
				// Determina la sorgente dati del dataGrid se non è di tipo dataview
				BindingManagerBase BindingManager = this.BindingContext[this.DataSource, this.DataMember];
				
				// Verifica che la tabella contenga dei dati
				if(BindingManager.Count>0)
				{
					// Determina il numero di colonne presenti nella tabella
					int TotaleColonne;
					// The column count is found by reading row 0 until the indexer throws; with 3
					// columns the loop stops at TotaleColonne = 3.
					for(TotaleColonne=0;;TotaleColonne++)
					{
						try{object t=this[0,TotaleColonne];}
						catch{break;}
					}
						
          				string datiTabella="";
					
					// Copia nella stringa i valori delle colonne, intercalando i separatori
					for(int contatoreRighe=0;contatoreRighe<BindingManager.Count;contatoreRighe++)
					{
						if(this.IsSelected(contatoreRighe))
						{
							for(int contatoreColonne=0;contatoreColonne<TotaleColonne;contatoreColonne++)
							{
								// DBNull cells add nothing, so they copy as an empty field between
								// tabs.
								if(this[contatoreRighe,contatoreColonne]!=System.DBNull.Value)datiTabella+=this[contatoreRighe ,contatoreColonne];
								datiTabella+="\t";
							}
		
							// Elimina l'ultimo inserimento dei \t
							datiTabella=datiTabella.Substring(0,datiTabella.Length-1);
							datiTabella+="\r\n";
						}
					}
						
					// Elimina l'ultimo inserimento dei \r\n
					if(datiTabella.Length>2)
					{
						// Drops the final "\r\n"; the clipboard is set only when the text is
						// longer than 2 characters, so an empty selection leaves it unchanged.
						datiTabella=datiTabella.Substring(0,datiTabella.Length-2);
						Clipboard.SetDataObject(datiTabella,true);
					}
				}
			}
			catch(System.Exception except)
			{
				MessageBox.Show(except.Message,"Errore",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void IncollaValoriTabella()
		{
			try
			{
				bool UltimoAvvisoErroreGiaVisualizzato=false;
				IDataObject datiClipboard=Clipboard.GetDataObject();
				
				if(datiClipboard.GetDataPresent(DataFormats.Text))
				{
					string datiClipboardString=datiClipboard.GetData(DataFormats.Text).ToString();
					
					// Determina la sorgente dati del dataGrid se non è di tipo dataview
					BindingManagerBase BindingManager = this.BindingContext[this.DataSource, this.DataMember];
					
					// Determina la posizione della prima riga selezionata sulla quale iniziare l'inserimento
					int posizioneRigaIncolla;
					// With no row selected the loop ends at Count, so pasting starts by adding a
					// new row at the end.
					for(posizioneRigaIncolla=0;posizioneRigaIncolla<BindingManager.Count;posizioneRigaIncolla++)
					{
						if(this.IsSelected(posizioneRigaIncolla)){break;}
					}
		
					// Copia i dati delle colonne da incollare in un array
					datiClipboardString=datiClipboardString.Replace("\r\n","\r").TrimEnd('\r');
					// "\r\n" is reduced to "\r" first so that both Windows and bare-CR line ends
					// split the same way. The line end that closes copied rows adds no row.
					string[] ArrayRigheDaInserire=datiClipboardString.Split('\r');
					
					// Scansiona le righe da incollare
					foreach(string rigaDaInserire in ArrayRigheDaInserire)
					{
						// Aggiunge una riga alla tabella se siamo giunti alla fine delle righe
						if(BindingManager.Count-1<posizioneRigaIncolla)BindingManager.AddNew();
										
						// Copia i dati delle colonne in un array
						string[] ArrayColonneRigaDaInserire=rigaDaInserire.Split('\t');
						
						// Inserisci il dato in ogni colonna della tabella
						int posizioneColonna=0;
						foreach(string colonnaDaInserire in ArrayColonneRigaDaInserire)
						{							
							try{
								// "true", "false" and "null" in any case become bool values or
								// DBNull; any other text is assigned as a string and converted by
								// the grid.
								switch(colonnaDaInserire.ToLower())
								{
									case "false":this[posizioneRigaIncolla,posizioneColonna]=false;break;
									case "true":this[posizioneRigaIncolla,posizioneColonna]=true;break;
									case "null":this[posizioneRigaIncolla,posizioneColonna]=System.DBNull.Value;break;
									default:this[posizioneRigaIncolla,posizioneColonna]=colonnaDaInserire;break;
								}
							
								// The column advances only on a successful set, so after an
								// out-of-range error the later fields of that row are also tried
								// and fail.
								posizioneColonna++;
							
							}
							catch(System.ArgumentOutOfRangeException)
							{
								// The overflow warning is shown once per paste, not once per row.
								if(!UltimoAvvisoErroreGiaVisualizzato)
									MessageBox.Show("La selezione supera il numero di colonne della tabella. \nGli elementi in esubero non verranno incollati.","Errore",MessageBoxButtons.OK,MessageBoxIcon.Error);
									
								UltimoAvvisoErroreGiaVisualizzato=true;
							}
						}//fine foreach su elementi di una riga
					
						// Each pasted row is committed before moving on, so a later failure leaves
						// the earlier rows in place.
						BindingManager.EndCurrentEdit();
					
						posizioneRigaIncolla++;
					}//fine foreach su righe
				}
			}
			catch(System.Exception except)
			{
				MessageBox.Show(except.Message,"Errore",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Sets every row's height through reflection on DataGrid's non-public get_DataGridRows,
		/// because DataGrid exposes no row-height setter. Only rows whose type name ends in
		/// DataGridRelationshipRow are changed.
		/// </summary>
		public void SetRowsHeight(int AltezzaRighe)
		{
			// 1. Per modificare le righe della griglia esistenti bisogna modificare
			// le righe del datagrid
			
			// Determina il riferimento del metodo privato che permette di ottenere
			// il riferimento alla collection private contenente le righe del datagrid
			System.Reflection.MethodInfo mi=typeof(System.Windows.Forms.DataGrid).GetMethod("get_DataGridRows",BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy);
			
			// Invoca il metodo che restituisce le righe del datagrid
			Array DataGridRows=(Array)mi.Invoke(this,null);
			
			// Crea una collection (una lista di puntatori) per le sole righe 
			// figlio (in quanto quelle genitori non possono essere alterate)
			ArrayList DataGridRowRighe=new ArrayList();
			
			// Popola la Array list determinando quali sono le righe figlio
			foreach(object row in DataGridRows){if(row.ToString().EndsWith("DataGridRelationshipRow")){DataGridRowRighe.Add(row);}}
			
			// Imposta la proprietà Height di ogni riga per cambiare l'altezza delle righe della tabella
			int totale=DataGridRowRighe.Count;
			for(int contatoreRighe=0;contatoreRighe<totale;contatoreRighe++)
			{
				System.Reflection.PropertyInfo pi=DataGridRowRighe[contatoreRighe].GetType().GetProperty("Height");
				pi.SetValue(DataGridRowRighe[contatoreRighe],AltezzaRighe ,null);
			}		
		}
	}
}
