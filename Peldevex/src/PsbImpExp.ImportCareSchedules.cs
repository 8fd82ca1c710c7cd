/*
 * Imports one month of care-insurance visit plans from a source database into the target database.
 * Lookup maps are built first from the target: user code to id, helper login to id, and the set of
 * existing service rows. Source plan rows for the month, joined to their service names, are then
 * read in date and start-time order. For each row, the service row is inserted or updated, the
 * schedule row is inserted if absent, and up to two helpers are linked to it. All writes share one
 * command bound to the caller's transaction, and each executed write appends a three-string record
 * to infoList.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Text;
using SynoTec;

namespace Peldevex
{
	public partial class PsbImpExp : Form
	{
		private void ImportPsbSkdK(PeldevexDbCore fromdb, PeldevexDbCore todb, List<string[]> infoList, int y, int m, dynamic trans)
		{
			// Maps source user code to target riyou id; a user with no riyou row makes the later
			// indexer throw KeyNotFoundException and stops the import.
			Dictionary<int,int>  d_psbcdFid=new Dictionary<int,int>();
			using(PeldevexDbCoreReader r=todb.GetSqlReader(string.Format("SELECT id,psbcd FROM riyou"))){
				while(r.Read())
					d_psbcdFid[r.GetInt32(1)]=r.GetInt32(0);
			}
			// Unlike the user map, a helper login missing here is tolerated and leaves that helper
			// id at 0.
			Dictionary<string,int>  d_helpbyloginFid=new Dictionary<string,int>();
			using(PeldevexDbCoreReader r=todb.GetSqlReader(string.Format("SELECT id,user FROM helper"))){
				while(r.Read())
					d_helpbyloginFid[r.GetString(1)]=r.GetInt32(0);
			}
			// Full servicek tuples, used only to skip an UPDATE that would rewrite identical
			// values; the set is not refreshed as rows are written below.
			Dictionary<Tuple<int,int,string,string>,int>  exist=new Dictionary<Tuple<int,int,string,string>,int>();
			using(PeldevexDbCoreReader r=todb.GetSqlReader(string.Format("SELECT code,ninzu,txtS,txtL FROM servicek"))){
				while(r.Read())
					exist[Tuple.Create(r.GetInt32(0),r.GetInt32(1),r.GetString(2),r.GetString(3))]=1;
			}
			// The month is padded to two digits after the year, so the LIKE prefix matches date
			// text in year-month-day form.
			string sql=string.Format("SELECT t.利用者コード,t.内部コード,t.サービスコード,t.利用日,t.ヘルパーコード1,t.ヘルパーコード2,t.計画開始時間,t.計画終了時間,t2.統合サービス名称略称 FROM keikakudat t INNER JOIN servicemsf_new t2 ON t.サービスコード=t2.サービスコード WHERE t.利用日 LIKE '{0}{1:00}%' ORDER BY t.利用日,t.計画開始時間",y,m);
			using(PeldevexDbCoreReader r=fromdb.GetSqlReader(sql)){
				using(dynamic cmd=todb.GetCommand()){
					cmd.Transaction=trans;
					while(r.Read()){
						string s=r.GetString("利用者コード");
						// int.Parse throws on non-numeric codes, which aborts the whole loop.
						int psbcd=int.Parse(s);
						int psbid=d_psbcdFid[psbcd];
						string naibu=r.GetString("内部コード");
						s=r.GetString("サービスコード");
						int svccd=int.Parse(s);
						s=r.GetString("利用日");
						int ymd=int.Parse(s);
						string helperid1=r.GetString("ヘルパーコード1");
						string helperid2=r.GetString("ヘルパーコード2");
						int helper1Fid=0;
						if(d_helpbyloginFid.ContainsKey(helperid1))
							helper1Fid=d_helpbyloginFid[helperid1];
						int helper2Fid=0;
						if(d_helpbyloginFid.ContainsKey(helperid2))
							helper2Fid=d_helpbyloginFid[helperid2];
						short hjs=r.GetInt16("計画開始時間");
						short hje=r.GetInt16("計画終了時間");
						// Rows whose planned start equals planned end produce no writes at all.
						if(hjs!=hje){
							s=r.GetString("統合サービス名称略称");
							string txt=s;
							// Longer phrases are replaced before shorter ones, so "身体介護" becomes
							// one "身" rather than "身介護"; txt keeps the unshortened name for txtL.
							s=s.Replace("身体介護","身");
							s=s.Replace("身体","身");
							s=s.Replace("生活","生");
							s=s.Replace("夜朝","夜");
							s=s.Replace("緊急時訪問介護加算","緊");
							s=s.Replace("援助","援");
							s=s.Replace("予防訪問介護","予");
							s=s.Replace("０","0");
							s=s.Replace("１","1");
							s=s.Replace("２","2");
							s=s.Replace("３","3");
							s=s.Replace("４","4");
							s=s.Replace("５","5");
							s=s.Replace("６","6");
							s=s.Replace("７","7");
							s=s.Replace("８","8");
							s=s.Replace("９","9");
							s=s.Replace("・","/");
							// Staff count comes from the first two characters of naibu: 13 gives
							// 2, 11 gives 2 only when the character at index 6 is "1", anything
							// else gives 1.
							int ninzu=1;
							int satsu=int.Parse(naibu.Substring(0,2));
							switch(satsu){
								case 11:
									if(naibu.Substring(6,1)=="1")
										ninzu=2;
									break;
								case 13:
									ninzu=2;
									break;
							}
							bool dup=false;
							string[] info=new string[]{"","介護保険",txt};
							// Existence is checked by code alone, while exist keys on all four
							// fields, so a known code with a different count or text is updated.
							object oid=todb.ExecuteScalar(string.Format("SELECT id FROM servicek WHERE code={0}",svccd));
							if(oid==null){
								info[0]="ADD";
								cmd.Parameters.Clear();
								cmd.Parameters.AddWithValue("@code",svccd);
								cmd.Parameters.AddWithValue("@ninzu",ninzu);
								cmd.Parameters.AddWithValue("@txtS",s);
								cmd.Parameters.AddWithValue("@txtL",txt);
								cmd.CommandText="INSERT INTO servicek(code,ninzu,txtS,txtL) VALUES (@code,@ninzu,@txtS,@txtL)";
							}else{
								if(exist.ContainsKey(Tuple.Create(svccd,ninzu,s,txt)))
									dup=true;
								info[0]="UP";
								cmd.Parameters.Clear();
								cmd.Parameters.AddWithValue("@code",svccd);
								cmd.Parameters.AddWithValue("@ninzu",ninzu);
								cmd.Parameters.AddWithValue("@txtS",s);
								cmd.Parameters.AddWithValue("@txtL",txt);
								cmd.CommandText="UPDATE servicek SET ninzu=@ninzu,txtS=@txtS,txtL=@txtL WHERE code=@code";
							}
							// dup can only be set on the update path, so inserts always run.
							if(!dup){
								cmd.ExecuteNonQuery();
								infoList.Add(info);
							}
							// A schedule row is matched by date, user, planned start and end, and
							// the 'KG' service kind.
							oid=todb.ExecuteScalar(string.Format("SELECT id FROM scd WHERE ymd={0} AND riy={1} AND ksthm={2} AND kedhm={3} AND srv='KG'",ymd,psbid,hjs,hje));
							if(oid==null){
								cmd.Parameters.Clear();
								cmd.CommandText="INSERT INTO scd(ymd,riy,srv,ksvcd,ksthm,kedhm,sthm,edhm) VALUES (@ymd,@riy,'KG',@ksvcd,@ksthm,@kedhm,@sthm,@edhm)";
								cmd.Parameters.AddWithValue("@ymd",ymd);
								cmd.Parameters.AddWithValue("@riy",psbid);
								cmd.Parameters.AddWithValue("@ksvcd",svccd);
								cmd.Parameters.AddWithValue("@ksthm",hjs);
								cmd.Parameters.AddWithValue("@kedhm",hje);
								cmd.Parameters.AddWithValue("@sthm",hjs);
								cmd.Parameters.AddWithValue("@edhm",hje);
								cmd.ExecuteNonQuery();
								infoList.Add(new string[]{"ADD",string.Format("{0} {1:0000}-{2:0000} {3}",ymd,hjs,hje,"KG"),"R"+psbid.ToString()});
								// Re-queried because the INSERT does not return the new id, which
								// the helper links need.
								oid=todb.ExecuteScalar(string.Format("SELECT id FROM scd WHERE ymd={0} AND riy={1} AND ksthm={2} AND kedhm={3} AND srv='KG'",ymd,psbid,hjs,hje));
							}
							int scdid=Convert.ToInt32(oid);
							// Each helper link is inserted only when that schedule and helper pair
							// is not found; seiq is always 1.
							if(helper1Fid>0){
								oid=todb.ExecuteScalar(string.Format("SELECT id FROM scdsub WHERE scd={0} AND hlp={1}",scdid,helper1Fid));
								if(oid==null){
									cmd.Parameters.Clear();
									cmd.CommandText="INSERT INTO scdsub(scd,hlp,seiq) VALUES (@scd,@hlp,1)";
									cmd.Parameters.AddWithValue("@scd",scdid);
									cmd.Parameters.AddWithValue("@hlp",helper1Fid);
									cmd.ExecuteNonQuery();
									infoList.Add(new string[]{"ADD",string.Format("{0} {1:0000}-{2:0000} {3}",ymd,hjs,hje,"KG"),"H"+helper1Fid.ToString()});
								}
							}
							if(helper2Fid>0){
								oid=todb.ExecuteScalar(string.Format("SELECT id FROM scdsub WHERE scd={0} AND hlp={1}",scdid,helper2Fid));
								if(oid==null){
									cmd.Parameters.Clear();
									cmd.CommandText="INSERT INTO scdsub(scd,hlp,seiq) VALUES (@scd,@hlp,1)";
									cmd.Parameters.AddWithValue("@scd",scdid);
									cmd.Parameters.AddWithValue("@hlp",helper2Fid);
									cmd.ExecuteNonQuery();
									infoList.Add(new string[]{"ADD",string.Format("{0} {1:0000}-{2:0000} {3}",ymd,hjs,hje,"KG"),"H"+helper2Fid.ToString()});
								}
							}
						}
					}
					// Returning here still disposes the command and the reader through their using
					// blocks.
					return;
				}
			}
		}
	}
}
