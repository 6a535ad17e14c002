using System.Drawing;
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using wf = System.Windows.Forms;

namespace QualaLor {
	/// <summary>
	/// Classe que representa o fantoma.
	/// </summary>
	public partial class CFantomaSGI : CFantomaBASE {


		#region MÉTODOS PÚBLICOS - OBTÉM
		/// <summary>
		/// Dado o id da classe, retorna os limites do seu volume de interesse, com limites incluindo os limites máximos em cada direção.
		/// </summary>
		/// <param name="id">Id da classe.</param>
		/// <param name="Cmin">Coluna início da caixa delimitadora.</param>
		/// <param name="Lmin">Linha início da caixa delimitadora.</param>
		/// <param name="Fmin">Fatia início da caixa delimitadora.</param>
		/// <param name="CmaxInclusive">Coluna fim da caixa delimitadora (Obs: não é o tamanho da caixa).</param>
		/// <param name="LmaxInclusive">Linha fim da caixa delimitadora (Obs: não é o tamanho da caixa).</param>
		/// <param name="FmaxInclusive">Fatia fim da caixa delimitadora (Obs: não é o tamanho da caixa).</param>
		public void ObtemLimitesInclusiveSuperior(byte id, out int Cmin, out int Lmin, out int Fmin,
																							out int CmaxInclusive, out int LmaxInclusive, out int FmaxInclusive) {
			// byte.MinValue is 0, used here as the background id.
			VolumeOfInterest volOrgao = VoiFromIds(id, byte.MinValue);

			Cmin = volOrgao.Cmin;
			Lmin = volOrgao.Lmin;
			Fmin = volOrgao.Fmin;
			CmaxInclusive = volOrgao.CmaxInclusive;
			LmaxInclusive = volOrgao.LmaxInclusive;
			FmaxInclusive = volOrgao.FmaxInclusive;
		}
		/// <summary>
		/// Dado uma lista de bytes com os ids das classes de interesse, retorna os limites do volume de cada uma delas.
		/// </summary>
		/// <param name="listaByteIds">Lista com os ids das classes de interesse.</param>
		/// <param name="vtiCmin">Colunas início das caixas delimitadoras.</param>
		/// <param name="vtiLmin">Linhas início das caixas delimitadoras.</param>
		/// <param name="vtiFmin">Fatias início das caixas delimitadoras.</param>
		/// <param name="vtiCmaxInclusive">Colunas fim das caixas delimitadoras (Obs: não é o tamanho da caixa).</param>
		/// <param name="vtiLmaxInclusive">Linhas fim das caixas delimitadoras (Obs: não é o tamanho da caixa).</param>
		/// <param name="vtiFmaxInclusive">Fatias fim das caixas delimitadoras (Obs: não é o tamanho da caixa).</param>

		public void ObtemLimitesInclusiveSuperior(List<byte> listaByteIds, out int[] vtiCmin,
																		out int[] vtiLmin, out int[] vtiFmin,
																		out int[] vtiCmaxInclusive, out int[] vtiLmaxInclusive, out int[] vtiFmaxInclusive) {
			vtiCmin = new int[listaByteIds.Count];
			vtiLmin = new int[listaByteIds.Count];
			vtiFmin = new int[listaByteIds.Count];
			vtiCmaxInclusive = new int[listaByteIds.Count];
			vtiLmaxInclusive = new int[listaByteIds.Count];
			vtiFmaxInclusive = new int[listaByteIds.Count];
			try {
				for(int i = 0; i < listaByteIds.Count; i++) {
					// These are sentinels. An id that is never found keeps Min at int.MaxValue and
					// Max at int.MinValue, so callers can tell it apart from a real box.
					vtiCmin[i] = int.MaxValue;
					vtiLmin[i] = int.MaxValue;
					vtiFmin[i] = int.MaxValue;
					vtiCmaxInclusive[i] = int.MinValue;
					vtiLmaxInclusive[i] = int.MinValue;
					vtiFmaxInclusive[i] = int.MinValue;
				}
				for(int iF = 0; iF < Fatias; iF++) {
					for(int iL = 0; iL < Linhas; iL++) {
						for(int iC = 0; iC < Colunas; iC++) {
							// Background 0 is skipped before the id search, so a 0 in listaByteIds
							// never gets a box. For a repeated id, only its first position is
							// filled.
							if(this[iF, iL, iC] != 0) {
								for(int i = 0; i < listaByteIds.Count; i++) {
									if(this[iF, iL, iC] == listaByteIds[i]) {
										vtiCmin[i] = Math.Min(iC, vtiCmin[i]);
										vtiLmin[i] = Math.Min(iL, vtiLmin[i]);
										vtiFmin[i] = Math.Min(iF, vtiFmin[i]);
										vtiCmaxInclusive[i] = Math.Max(iC, vtiCmaxInclusive[i]);
										vtiLmaxInclusive[i] = Math.Max(iL, vtiLmaxInclusive[i]);
										vtiFmaxInclusive[i] = Math.Max(iF, vtiFmaxInclusive[i]);
										break;
									}
								}
							}
						}
					}
				}
			} catch(Exception ex) {
				// Errors are shown to the user and swallowed. The out arrays are already allocated
				// and keep whatever was filled so far.
				wf.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Dado o id da classe, retorna os limites do seu volume de interesse, com limites incluindo os limites mínimos e excluindo os limites máximos em cada direção.
		/// </summary>
		/// <param name="id">Id da classe.</param>
		/// <param name="idFundo">Id do fundo.</param>
		/// <param name="Cmin">Coluna início da caixa delimitadora.</param>
		/// <param name="Lmin">Linha início da caixa delimitadora.</param>
		/// <param name="Fmin">Fatia início da caixa delimitadora.</param>
		/// <param name="CmaxExclusivo">Coluna fim da caixa delimitadora (Obs: não é o tamanho da caixa).</param>
		/// <param name="LmaxExclusivo">Linha fim da caixa delimitadora (Obs: não é o tamanho da caixa).</param>
		/// <param name="FmaxExclusivo">Fatia fim da caixa delimitadora (Obs: não é o tamanho da caixa).</param>

		public void ObtemLimitesExclusivoSuperior(byte id, byte idFundo, out int Cmin, out int Lmin, out int Fmin,
																							out int CmaxExclusivo, out int LmaxExclusivo, out int FmaxExclusivo) {
			VolumeOfInterest volOrgao;
			volOrgao = VoiFromIds(id, idFundo);

			Cmin = volOrgao.Cmin;
			Lmin = volOrgao.Lmin;
			Fmin = volOrgao.Fmin;
			CmaxExclusivo = volOrgao.CmaxExclusivo;
			LmaxExclusivo = volOrgao.LmaxExclusivo;
			FmaxExclusivo = volOrgao.FmaxExclusivo;
		}

		/// <summary>
		/// Dado o id do fundo, retorna os máximos e mínimos de interesse em fatias.
		/// Por exemplo: Caso existam pixels de interesse segmentados entre as fatias 15 e 130, o método retorna esses valores em fatias.
		/// </summary>
		/// <param name="idFundo">Id do fundo.</param>
		/// <param name="FminInclusive">Lembrando, a quantidade de fatias é Fatias = Fmax - Fmin + 1;</param>

		public void ObtemLimitesInclusiveFantoma_FMin_FMax(byte idFundo, out int FminInclusive, out int FmaxInclusive) {
			//Obtém os máximos e mínimos inclusivos do problema
			FminInclusive = 0;
			// If every voxel equals idFundo, neither flag is set and the defaults 0 and Fatias - 1
			// come back unchanged, that is, the whole phantom.
			FmaxInclusive = Fatias - 1;
			byte id;
			bool encontrouMin = false;
			bool encontrouMax = false;

			for(int iF = 0; iF < Fatias; iF++) {
				for(int iL = 0; iL < Linhas; iL++) {
					for(int iC = 0; iC < Colunas; iC++) {
						id = this[iF, iL, iC];
						if(id != idFundo) {
							FminInclusive = iF;
							encontrouMin = true;
						}

						if(encontrouMin) {
							// Once the first non-background voxel fixes FminInclusive, iF is
							// reused to scan down from the last slice for the first slice holding
							// any non-background voxel.
							for(iF = Fatias - 1; iF >= 0 && !encontrouMax; iF--) {
								for(int iL2 = 0; iL2 < Linhas; iL2++) {
									for(int iC2 = 0; iC2 < Colunas; iC2++) {
										id = this[iF, iL2, iC2];
										if(id != idFundo) {
											FmaxInclusive = iF;
											encontrouMax = true;
											iL2 = Linhas;
											break;
										}
									}
								}
							}
						}
						if(encontrouMax) {
							// Setting iL and iF to their limits ends the outer loops once both
							// ends are known, since break only leaves the column loop.
							iL = Linhas;
							iF = Fatias;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Dado o id do fundo, retorna um volume com limites inclusivos nos quais estão localizados todos os pixels de interesse.
		/// </summary>
		/// <param name="idFundo">Id do fundo.</param>

		public VolumeOfInterest ObtemVolumeDadosFantoma(byte idFundo) {
			//Obtém os máximos e mínimos inclusivos do problema
			int FminOrgaoInclusive;
			int FmaxOrgaoInclusive;
			byte id;
			// Mins start at the size and maxes at 0. If no voxel in the slice range differs from
			// idFundo, the returned box has Cmin > Cmax and Lmin > Lmax.
			int Cmin = Colunas;
			int Cmax = 0;
			int Lmin = Linhas;
			int Lmax = 0;

			ObtemLimitesInclusiveFantoma_FMin_FMax(idFundo, out FminOrgaoInclusive, out FmaxOrgaoInclusive);

			for(int iF = FminOrgaoInclusive; iF <= FmaxOrgaoInclusive; iF++) {
				for(int iL = 0; iL < Linhas; iL++) {
					for(int iC = 0; iC < Colunas; iC++) {
						id = this[iF, iL, iC];
						if(id != idFundo) {
							Cmin = Math.Min(Cmin, iC);
							Cmax = Math.Max(Cmax, iC);
							Lmin = Math.Min(Lmin, iL);
							Lmax = Math.Max(Lmax, iL);
						}
					}
				}
			}

			// Both corners are inclusive: the max point is the last column, row and slice with
			// data, not one past it.
			Point3D ptr3dMaximo = new Point3D(Cmax, Lmax, FmaxOrgaoInclusive);
			return new VolumeOfInterest(new Point3D(Cmin, Lmin, FminOrgaoInclusive), ptr3dMaximo);

		}

		/// <summary>
		/// Dado o id do fundo, retorna os máximos e mínimos inclusivos de um órgão de interesse (Fmin e Fmax).
		/// </summary>
		/// <param name="idFundo">Id do fundo (normalmente é zero).</param>
		/// <param name="idOrgao">Id do órgão de interesse.</param>
		/// <param name="FminOrgaoInclusive">Fatia de início da região que o órgão se encontra.</param>
		/// <param name="FmaxOrgaoInclusive">Fatia de fim da região que o órgão se encontra.</param>

		public void ObtemLimitesInclusiveOrgao_FMin_FMax(byte idFundo, byte idOrgao, out int FminOrgaoInclusive,
																										out int FmaxOrgaoInclusive) {
			//Obtém os máximos e mínimos inclusivos do problema
			ObtemLimitesInclusiveFantoma_FMin_FMax(idFundo, out FminOrgaoInclusive, out FmaxOrgaoInclusive);
			byte id;
			bool encontrouMin = false;
			bool encontrouMax = false;
			int iFmin = FminOrgaoInclusive;
			int iFmax = FmaxOrgaoInclusive;

			// The organ search covers only the slices that hold any non-background voxel. If
			// idOrgao never appears, the outputs keep that phantom-wide range.
			for(int iF = iFmin; iF <= iFmax; iF++) {
				for(int iL = 0; iL < Linhas; iL++) {
					for(int iC = 0; iC < Colunas; iC++) {
						id = this[iF, iL, iC];
						if(id != idFundo) {
							if(id == idOrgao) {
								FminOrgaoInclusive = iF;
								encontrouMin = true;
							}
						}
						if(encontrouMin) {
							// The downward search starts at the phantom's last slice with data.
							// When the organ starts on that slice, it ends there too, without
							// scanning.
							iF = iFmax;
							if(iF == FminOrgaoInclusive) {
								FmaxOrgaoInclusive = iF;
								encontrouMax = true;
							} else {
								for(; iF >= FminOrgaoInclusive && !encontrouMax; iF--) {
									for(int iL2 = 0; iL2 < Linhas; iL2++) {
										for(int iC2 = 0; iC2 < Colunas; iC2++) {
											id = this[iF, iL2, iC2];
											if(id != idFundo) {
												if(id == idOrgao) {
													FmaxOrgaoInclusive = iF;
													encontrouMax = true;
													iL2 = Linhas;
													break;
												}
											}
										}
									}
								}
							}
						}
						if(encontrouMax) {
							iL = Linhas;
							iF = Fatias;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Dado o id do fundo, retorna uma lista de pontos (X,Y) que representa a localização dos pixels de interesse.
		/// </summary>
		/// <param name="idFundo">Id do fundo.</param>
		/// <param name="FminInclusive">Fatia de início que abrange todos os pixels de interesse.</param>
		/// <param name="FmaxInclusive">Fatia de fim que abrange todos os pixels de interesse.</param>
		public CPointCollection ObtemLimitesInclusiveFantoma_LMin_LMax(byte idFundo, out int FminInclusive, out int FmaxInclusive) {

			int Lmin, Lmax;
			CPointCollection lstLimitesLinhas = new CPointCollection();
			FminInclusive = Fatias;
			FmaxInclusive = 0;

			// Every slice is visited, so when Fatias > 0 the outputs always end as 0 and Fatias -
			// 1.
			for(int iF2 = 0; iF2 < Fatias; iF2++) {
				FminInclusive = Math.Min(FminInclusive, iF2);
				FmaxInclusive = Math.Max(FmaxInclusive, iF2);
				Lmin = int.MaxValue;
				Lmax = int.MinValue;
				for(int iL = 0; iL < Linhas; iL++) {
					for(int iC = 0; iC < Colunas; iC++) {
						if(this[iF2, iL, iC] != idFundo) {
							Lmin = Math.Min(Lmin, iL);
							Lmax = Math.Max(Lmax, iL);
						}
					}
				}
				// This adds one point per slice, in slice order: X is the first and Y the last row
				// with a non-background voxel. A slice with only background gives (int.MaxValue,
				// int.MinValue).
				lstLimitesLinhas.Add(new System.Windows.Point(Lmin, Lmax));
			}
			return lstLimitesLinhas;
		}


		/// <summary>
		/// Dado o Id da classe, retorna a região de interesse de índice inicial menor ou igual e índice final maior do que os limites com a mesma.
		/// </summary>
		/// <param name="id">Id da classe.</param>
		/// <param name="nVoxelmin">Índice do voxel inicial do volume com a classe indicada.</param>
		/// <param name="nVoxelmax">Índice do voxel final do volume com a classe indicada.</param>
		public void ObtemLimitesInclusiveSuperior(byte id, out int nVoxelmin, out int nVoxelmax) {
			//Obtêm os máximos e mínimos inclusivos do problema
			ObtemLimitesInclusiveSuperior(id, out int Cmin, out int Lmin, out int Fmin, out int CmaxInclusive, out int LmaxInclusive, out int FmaxInclusive);

			Size3D szi3dAtual = Size;
			int NVoxelsporFatia = szi3dAtual.Colunas * szi3dAtual.Linhas;
			// Row-major linear index: slice, then row, then column. With 100 columns and 80 rows,
			// slice 2, row 3, column 5 gives 2*8000 + 3*100 + 5 = 16305. The range from nVoxelmin
			// to nVoxelmax covers the box, but it also covers voxels outside it in the rows and
			// slices between.
			nVoxelmin = (Fmin * (NVoxelsporFatia)) + (Lmin * szi3dAtual.Colunas) + Cmin;
			nVoxelmax = (FmaxInclusive * (NVoxelsporFatia)) + (LmaxInclusive * szi3dAtual.Colunas) + CmaxInclusive;
		}

		/// <summary>
		/// Dado um volume, retorna a região de interesse de índice inicial menor ou igual e índice final maior do que os limites com o mesmo.
		/// </summary>
		/// <param name="volumeContemIds">Volume que contenha todos os ids de interesse.</param>
		/// <param name="nVoxelmin">Índice do voxel inicial do volume com a classe indicada.</param>
		/// <param name="nVoxelmax">Índice do voxel final do volume com a classe indicada.</param>
		public void ObtemLimitesInclusiveSuperior(VolumeOfInterest volumeContemIds, out int nVoxelmin, out int nVoxelmax) {
			Size3D szi3dAtual = Size;
			int NVoxelsporFatia = szi3dAtual.Colunas * szi3dAtual.Linhas;
			// Same row-major index as the id overload, taken from the box corners.
			nVoxelmin = (volumeContemIds.Fmin * (NVoxelsporFatia)) + (volumeContemIds.Lmin * szi3dAtual.Colunas) + volumeContemIds.Cmin;
			nVoxelmax = (volumeContemIds.FmaxInclusive * (NVoxelsporFatia)) + (volumeContemIds.LmaxInclusive * szi3dAtual.Colunas) + volumeContemIds.CmaxInclusive;
		}

		/// <summary>
		/// Obtém os volumes com todos os ids presentes em um fantoma.
		/// </summary>
		/// <param name="bRetornar0">Caso true, o volume de id zero também será retornado.</param>
		/// <param name="idFundo">Id do fundo (normalmente igual zero).</param>
		public SortedList<byte, VolumeOfInterest> ObtemVois(bool bRetornar0, byte idFundo) {
			List<byte> ids = ObtemListIdsOrdenados(bRetornar0);
			SortedList<byte, VolumeOfInterest> listIdVois = new SortedList<byte, VolumeOfInterest>();
			VolumeOfInterest volume;
			for(int i = 0; i < ids.Count; i++) {
				volume = VoiFromIds(ids[i], idFundo);
				listIdVois.Add(ids[i], volume);
			}
			return listIdVois;
		}

		/// <summary>
		/// Dado um array de ids de entrada, retorna uma lista ordenada de volumes, os quais estão ordenados pela id de entrada.
		/// </summary>
		/// <param name="vtbIdsEntrada">Array de entrada com os ids de interesse.</param>
		/// <param name="idFundo">Id do fundo (normalmente igual a zero).</param>

		public SortedList<byte, VolumeOfInterest> ObtemVois(byte[] vtbIdsEntrada, byte idFundo) {
			SortedList<byte, VolumeOfInterest> listIdVois = new SortedList<byte, VolumeOfInterest>();
			VolumeOfInterest volume;
			byte idAtual;
			for(int i = 0; i < vtbIdsEntrada.Length; i++) {
				idAtual = vtbIdsEntrada[i];
				// Id 0 gets Volume() instead of a search against idFundo.
				if(idAtual != 0) volume = VoiFromIds(idAtual, idFundo);
				else volume = Volume();
				// A repeated id in vtbIdsEntrada throws here, since SortedList.Add rejects an
				// existing key.
				listIdVois.Add(idAtual, volume);
			}
			return listIdVois;
		}

		/// <summary>
		/// Dado uma forma, retorna uma lista de volumes contendo os órgãos da mesma.
		/// </summary>
		/// <param name="forma">Forma que contém os órgãos.</param>

		public List<VolumeOfInterest> ObtemVoisOrgaos(CForm forma) {
			// There is one slot per possible byte id; X holds the id itself and Y its voxel count.
			Point[] vtPtCountOrgaos = new Point[256];
			Point3D[] vtPtr3dOrgaosMin = new Point3D[256];
			Point3D[] vtPtr3dOrgaosMax = new Point3D[256];
			byte id;

			List<VolumeOfInterest> listaVolumes;

			for(int i = 0; i < 256; i++) {
				vtPtCountOrgaos[i] = new Point(i, 0);
				// Mins start past the last index and maxes at 0, so an id that never occurs keeps
				// count 0 and inverted bounds.
				vtPtr3dOrgaosMin[i] = new Point3D(Colunas, Linhas, Fatias);
				vtPtr3dOrgaosMax[i] = new Point3D(0, 0, 0);
			}

			for(int iFatias = 0; iFatias < Fatias; iFatias++) {
				for(int iLinhas = 0; iLinhas < Linhas; iLinhas++) {
					for(int iColunas = 0; iColunas < Colunas; iColunas++) {
						id = this[iFatias, iLinhas, iColunas];
						// Since slot i holds id i, the search stops exactly at i == id.
						for(int i = 0; i < vtPtCountOrgaos.Length; i++) {
							if(id == vtPtCountOrgaos[i].X) {
								// Point is a struct, so incrementing through the array index
								// changes the stored element, not a copy.
								vtPtCountOrgaos[i].Y++;
								vtPtr3dOrgaosMin[i] = new Point3D(Math.Min(vtPtr3dOrgaosMin[i].X, iColunas),
							Math.Min(vtPtr3dOrgaosMin[i].Y, iLinhas),
							Math.Min(vtPtr3dOrgaosMin[i].Z, iFatias));
								vtPtr3dOrgaosMax[i] = new Point3D(Math.Max(vtPtr3dOrgaosMax[i].X, iColunas),
							Math.Max(vtPtr3dOrgaosMax[i].Y, iLinhas),
							Math.Max(vtPtr3dOrgaosMax[i].Z, iFatias));
								break;
							}
						}
					}
				}
			}
			listaVolumes = VolumeOfInterest.ToListVoi(vtPtCountOrgaos, vtPtr3dOrgaosMin, vtPtr3dOrgaosMax);

			return forma.ObtemVolumesOrgaos(listaVolumes);
		}

		public SortedList<byte, VolumeOfInterest> ObtemVois(IList<byte> ilistIds, byte idFundo) {
			SortedList<byte, VolumeOfInterest> listIdVois = new SortedList<byte, VolumeOfInterest>();
			VolumeOfInterest volume;
			byte idAtual;
			for(int i = 0; i < ilistIds.Count; i++) {
				idAtual = ilistIds[i];
				if(idAtual != 0) volume = VoiFromIds(idAtual, idFundo);
				else volume = Volume();
				// As in the array overload, a repeated id throws in Add.
				listIdVois.Add(idAtual, volume);
			}
			return listIdVois;
		}

		public SortedList<byte, VolumeOfInterest> ObtemVois(byte[] vtbIdsEntrada, char cSeparador, CListString listaStringIdsVolsLocalizacoes, out List<int> listaIntContagens) {
			SortedList<byte, VolumeOfInterest> listIdVois = new SortedList<byte, VolumeOfInterest>();
			listaIntContagens = new List<int>();
			VolumeOfInterest volume;

			byte idAtual;
			// These locals hide the phantom's Colunas, Linhas and Fatias properties. Below, they
			// hold the size of the parsed box.
			int Cmin, Lmin, Fmin,
				Cmax, Lmax, Fmax,
				Colunas, Linhas, Fatias,
				IdsPresentesContagens;
			string[] vtsRetorno;
			for(int iStr = 0; iStr < listaStringIdsVolsLocalizacoes.Count; iStr++) {
				// Each line is split into fields: 0 is the id, 1 the voxel count, 3 and 4 the
				// column min and max, 5 and 6 the row min and max, 7 and 8 the slice min and max.
				// Field 2 is not read.
				vtsRetorno = CStringMistas.Split(cSeparador, listaStringIdsVolsLocalizacoes[iStr]);
				// Lines whose first field isn't numeric are skipped.
				if(CStringMistas.EStringNumerica(vtsRetorno[0], out double didAtual)) {
					idAtual = (byte)didAtual;
					for(int j = 0; j < vtbIdsEntrada.Length; j++) {
						if(idAtual == vtbIdsEntrada[j]) {
							IdsPresentesContagens = CConverteMistas.ToInt(vtsRetorno[1]);
							Cmin = CConverteMistas.ToInt(vtsRetorno[3]);
							Lmin = CConverteMistas.ToInt(vtsRetorno[5]);
							Fmin = CConverteMistas.ToInt(vtsRetorno[7]);
							Cmax = CConverteMistas.ToInt(vtsRetorno[4]);
							Lmax = CConverteMistas.ToInt(vtsRetorno[6]);
							Fmax = CConverteMistas.ToInt(vtsRetorno[8]);
							// Maxima in the line are inclusive, hence + 1: Cmin 10 and Cmax 19
							// give 10 columns.
							Colunas = Cmax - Cmin + 1;
							Linhas = Lmax - Lmin + 1;
							Fatias = Fmax - Fmin + 1;
							volume = new VolumeOfInterest(new Point3D(Cmin, Lmin, Fmin), new Size3D(Colunas, Linhas, Fatias));
							// The same id on two matching lines throws here, since the key already
							// exists.
							listIdVois.Add(idAtual, volume);
							// Counts are appended in line order, while listIdVois is sorted by id,
							// so index i of listaIntContagens need not match the i-th entry of
							// listIdVois.
							listaIntContagens.Add(IdsPresentesContagens);
							break;
						}
					}
				}
			}
			return listIdVois;
		}

		public SortedList<byte, VolumeOfInterest> ObtemVois(List<byte> listaByteIdsEntrada, char cSeparador, CListString listaStringIdsVolsLocalizacoes) {
			return ObtemVois(CConverteWF.ToArray1DByte(listaByteIdsEntrada), cSeparador, listaStringIdsVolsLocalizacoes);
		}

		public SortedList<byte, VolumeOfInterest> ObtemVois(byte[] vtbIdsEntrada, char cSeparador, CListString listaStringIdsVolsLocalizacoes) {
			SortedList<byte, VolumeOfInterest> listIdVois = new SortedList<byte, VolumeOfInterest>();
			VolumeOfInterest volume;

			byte idAtual;
			int Cmin, Lmin, Fmin,
				Cmax, Lmax, Fmax,
				Colunas, Linhas, Fatias;
			string[] vtsRetorno;
			// Same field layout as the overload above, without reading the count in field 1.
			for(int iStr = 0; iStr < listaStringIdsVolsLocalizacoes.Count; iStr++) {
				vtsRetorno = CStringMistas.Split(cSeparador, listaStringIdsVolsLocalizacoes[iStr]);
				if(CStringMistas.EStringNumerica(vtsRetorno[0], out double didAtual)) {
					idAtual = (byte)didAtual;
					for(int j = 0; j < vtbIdsEntrada.Length; j++) {
						if(idAtual == vtbIdsEntrada[j]) {
							Cmin = CConverteMistas.ToInt(vtsRetorno[3]);
							Lmin = CConverteMistas.ToInt(vtsRetorno[5]);
							Fmin = CConverteMistas.ToInt(vtsRetorno[7]);
							Cmax = CConverteMistas.ToInt(vtsRetorno[4]);
							Lmax = CConverteMistas.ToInt(vtsRetorno[6]);
							Fmax = CConverteMistas.ToInt(vtsRetorno[8]);
							Colunas = Cmax - Cmin + 1;
							Linhas = Lmax - Lmin + 1;
							Fatias = Fmax - Fmin + 1;
							volume = new VolumeOfInterest(new Point3D(Cmin, Lmin, Fmin), new Size3D(Colunas, Linhas, Fatias));
							listIdVois.Add(idAtual, volume);
							break;
						}
					}
				}
			}
			return listIdVois;
		}

		public SortedList<byte, VolumeOfInterest> ObtemVois(List<byte> listByteIdsEntrada, byte idFundo) {
			SortedList<byte, VolumeOfInterest> listIdVois = new SortedList<byte, VolumeOfInterest>();
			VolumeOfInterest volume;
			for(int i = 0; i < listByteIdsEntrada.Count; i++) {
				volume = VoiFromIds(listByteIdsEntrada[i], idFundo);
				listIdVois.Add(listByteIdsEntrada[i], volume);
			}
			return listIdVois;
		}

		/// <summary>
		/// Obtém um novo fantoma, mantendo apenas os pixels contornos da classe.
		/// </summary>
		/// <param name="idContorno">Id da contorno desejada.</param>
		/// <param name="idFundo">Id do fundo.</param>
		/// <param name="Cmin">Coluna inicial do volume.</param>
		/// <param name="Lmin">Linha inicial do volume.</param>
		/// <param name="Fmin">Fatia inicial do volume.</param>
		/// <param name="Cmax">Coluna final do volume.</param>
		/// <param name="Lmax">Linha final do volume.</param>
		/// <param name="Fmax">Fatia final do volume.</param>
		public CFantomaSGI ObtemFanContorno(byte idContorno, byte idFundo, out int Cmin, out int Lmin, out int Fmin,
																																		out int Cmax, out int Lmax, out int Fmax) {
			ObtemLimitesInclusiveSuperior(idContorno, out Cmin, out Lmin, out Fmin, out Cmax, out Lmax, out Fmax);

			CFantomaSGI fanCnt = new CFantomaSGI(Size);
			int contVzhAtual;
			byte idAtual;
			// The loops use the inclusive box of idContorno, so voxels outside it are never looked
			// at.
			for(int iF = Fmin; iF <= Fmax; iF++) {
				for(int iL = Lmin; iL <= Lmax; iL++) {
					for(int iC = Cmin; iC <= Cmax; iC++) {
						idAtual = this[iF, iL, iC];
						// If idContorno equals idFundo, this test fails for every voxel and
						// nothing is copied.
						if(idAtual != idFundo) {
							if(idAtual == idContorno) {
								// A voxel keeps its id in the result only when ContaVizinhos7
								// reports fewer than 6 voxels of the same id. A voxel with 6 is
								// treated as interior and left out.
								contVzhAtual = ContaVizinhos7(idContorno, iL, iC, iF);
								if(contVzhAtual < 6) fanCnt[iF, iL, iC] = idContorno;
							}
						}
					}
				}
			}
			return fanCnt;
		}

		/// <summary>
		/// Obtém um novo fantoma, mantendo apenas os pixels contornos da classe.
		/// </summary>
		/// <param name="idAtual">Id da contorno desejada.</param>
		/// <param name="volumeEntrada">Contém os limites em onde deverá ser criado o fantoma contorno.</param>
		public CFantomaSGI ObtemFanContorno(byte idAtual, VolumeOfInterest volumeEntrada) {
			CFantomaSGI fanCnt = new CFantomaSGI(Size);
			int contVzhAtual;
			// Bounds are inclusive and no index is clamped, so volumeEntrada must lie inside this
			// phantom.
			for(int iF = volumeEntrada.Fmin; iF <= volumeEntrada.FmaxInclusive; iF++) {
				for(int iL = volumeEntrada.Lmin; iL <= volumeEntrada.LmaxInclusive; iL++) {
					for(int iC = volumeEntrada.Cmin; iC <= volumeEntrada.CmaxInclusive; iC++) {
						if(this[iF, iL, iC] == idAtual) {
							contVzhAtual = ContaVizinhos7(idAtual, iL, iC, iF);
							if(contVzhAtual < 6) fanCnt[iF, iL, iC] = idAtual;
						}
					}
				}
			}
			return fanCnt;
		}
		#endregion

		/// <summary>
		/// Verifica se o ponto está dentro do volume indicado.
		/// </summary>
		public bool EPoint3DInternoOuFronteira27_Voi(Point3D ptr3dFanTeste, VolumeOfInterest volume) {
			int Cmin = (int)volume.PTR3DLocalizacao.X;
			int Lmin = (int)volume.PTR3DLocalizacao.Y;
			int Fmin = (int)volume.PTR3DLocalizacao.Z;
			// The max is location + size, one past the last index: location 10 with 20 columns
			// accepts X from 10 to 29.
			int Cmax = Cmin + volume.Colunas;
			int Lmax = Lmin + volume.Linhas;
			int Fmax = Fmin + volume.Fatias;
			return EPoint3DInternoOuFronteira27_Voi(ptr3dFanTeste, Cmin, Lmin, Fmin, Cmax, Lmax, Fmax);
		}

		/// <summary>
		/// Verifica se o ponto está dentro dos limites indicados (máximos exclusivos).
		/// </summary>
		public bool EPoint3DInternoOuFronteira27_Voi(Point3D ptr3dFanTeste, int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo) {
			bool eValido =
				ptr3dFanTeste.X >= Cmin &&
				ptr3dFanTeste.Y >= Lmin &&
				ptr3dFanTeste.Z >= Fmin &&
				ptr3dFanTeste.X < CmaxExclusivo &&
				ptr3dFanTeste.Y < LmaxExclusivo &&
				ptr3dFanTeste.Z < FmaxExclusivo;
			return eValido;


		}



		/// <summary>
		/// Verifica se o ponto está em uma das faces do fantoma.
		/// </summary>
		public bool EPoint3DFaces_Fantoma(Point3D ptr3dFanTeste) {
			// Coordinates are truncated to int. The point is tested only for lying on a first or
			// last index, not for lying inside.
			int Cmin = (int)ptr3dFanTeste.X;
			int Lmin = (int)ptr3dFanTeste.Y;
			int Fmin = (int)ptr3dFanTeste.Z;

			int Cmin_IndiceLimite = 0;
			int Lmin_IndiceLimite = 0;
			int Fmin_IndiceLimite = 0;
			int Cmax_IndiceLimite = Colunas - 1;
			int Lmax_IndiceLimite = Linhas - 1;
			int Fmax_IndiceLimite = Fatias - 1;

			bool eEfaceFantoma =
				Cmin == Cmin_IndiceLimite ||
				Cmin == Cmax_IndiceLimite ||
				Lmin == Lmin_IndiceLimite ||
				Lmin == Lmax_IndiceLimite ||
				Fmin == Fmin_IndiceLimite ||
				Fmin == Fmax_IndiceLimite;
			return eEfaceFantoma;


		}

		/// <summary>
		/// Verifica se o ponto está dentro do fantoma.
		/// </summary>
		public bool EPoint3DInternoOuFronteira27_Fantoma(Point3D ptr3dFanTeste) {
			// This is a volume covering the whole phantom, so the test is against its own
			// exclusive limits.
			VolumeOfInterest volFan = new VolumeOfInterest(this);
			return EPoint3DInternoOuFronteira27_Voi(ptr3dFanTeste, volFan);

		}

		/// <summary>
		/// Função que pesquisa id externa em volta do mesmo, 3D.
		/// </summary>
		public bool EVoxelInterno3D(byte idExterno, int nvoxel) => EVoxelInterno3D(idExterno, LinhaAtual(nvoxel), ColunaAtual(nvoxel), FatiaAtual(nvoxel));

		/// <summary>
		/// Função que pesquisa id externa em volta do mesmo, 3D.
		/// </summary>
		public bool EVoxelInterno3D(byte idExterno, int ilinha, int jcoluna, int kfatia) {
			// This starts true and becomes false once any of the six face neighbours holds
			// idExterno. Neighbours beyond the edges are skipped, so the phantom border does not
			// count as idExterno.
			bool eExterno = true;

			if(kfatia > 0) if(this[kfatia - 1, ilinha, jcoluna] == idExterno) eExterno = false;

			if(kfatia < Fatias - 1) if(this[kfatia + 1, ilinha, jcoluna] == idExterno) eExterno = false;

			if(ilinha > 0) if(this[kfatia, ilinha - 1, jcoluna] == idExterno) eExterno = false;

			if(ilinha < Linhas - 1) if(this[kfatia, ilinha + 1, jcoluna] == idExterno) eExterno = false;

			if(jcoluna > 0) if(this[kfatia, ilinha, jcoluna - 1] == idExterno) eExterno = false;

			if(jcoluna < Colunas - 1) if(this[kfatia, ilinha, jcoluna + 1] == idExterno) eExterno = false;

			return eExterno;
		}
		/// <summary>
		/// Função que pesquisa todos os vizinhos do voxel, retorna true caso todos os vizinhos estejam diferentes de zero.
		/// </summary>
		public bool EVoxelVizCompleta27(int ilinha, int jcoluna, int kfatia) => ContaVizinhosNaoNulos27(ilinha, jcoluna, kfatia) == 26;

		/// <summary>
		/// Retorna um novo fantoma contendo apenas o órgão indicado.
		/// </summary>
		/// <param name="fclf">Órgão mantido.</param>
		public CFantomaSGI FantomaDeUmOrgao_Fclf(FormaCLF fclf) => FantomaDeUmOrgao(fclf.ToByte());
		/// <summary>
		/// Retorna um novo fantoma contendo apenas o órgão indicado.
		/// </summary>
		/// <param name="idOrgaoMantido">Id do órgão mantido.</param>
		public CFantomaSGI FantomaDeUmOrgao(byte idOrgaoMantido) {
			CFantomaSGI fanRetorno = new CFantomaSGI(Size, 0);
			for(int i = 0; i < fanRetorno.NVoxels; i++) if(this[i] == idOrgaoMantido && fanRetorno[i] == 0) fanRetorno[i] = idOrgaoMantido;

			return fanRetorno;
		}
		/// <summary>
		/// Caso algum voxel tenha uma face externa igual a idVizinho, retorna tal face, caso contrário retorna EnumFacesVoi.Indefinido.
		/// </summary>
		public EnumFacesVoi FaceUmVizinhoIgual(byte idVizinho, int ilinha, int jcoluna, int kfatia) {
			int nvzhCut = ContaVizinhos27(idVizinho, ilinha, jcoluna, kfatia);
			// A face is reported when any voxel among those counted by ContaVizinhos27 holds
			// idVizinho; with several, it is the first one met in the scan below.
			if(nvzhCut > 0) {

				// idAtual and idCut are linear voxel indexes, not ids. Comparing them skips the
				// centre, and this[idCut] reads the id.
				int idAtual = VoxelAtual(kfatia, ilinha, jcoluna);
				int idCut;
				int fatiaMin = 0;
				int fatiaMax = Fatias - 1;
				int linhaMin = 0;
				int linhaMax = Linhas - 1;
				int colunaMin = 0;
				int colunaMax = Colunas - 1;
				for(int kf = kfatia - 1; kf <= kfatia + 1; kf++) {
					for(int il = ilinha - 1; il <= ilinha + 1; il++) {
						for(int jc = jcoluna - 1; jc <= jcoluna + 1; jc++) {
							if(jc >= colunaMin && jc <= colunaMax) {
								if(il >= linhaMin && il <= linhaMax) {
									if(kf >= fatiaMin && kf <= fatiaMax) {
										idCut = VoxelAtual(kf, il, jc);
										if(idAtual != idCut && this[idCut] == idVizinho) {
											// Column offset is tested first, then row, then slice,
											// so an edge or corner neighbour is reported by its
											// column side when it has one.
											if(jc == jcoluna - 1) return EnumFacesVoi.Esquerda;
											if(jc == jcoluna + 1) return EnumFacesVoi.Direita;
											if(il == ilinha - 1) return EnumFacesVoi.Traseira;
											if(il == ilinha + 1) return EnumFacesVoi.Frente;
											if(kf == kfatia - 1) return EnumFacesVoi.Acima;
											return EnumFacesVoi.Abaixo;
										}
									}
								}
							}
						}
					}
				}
			}

			return EnumFacesVoi.Indefinido;
		}
		public void ConectaClusters(byte idNovo, byte idVelho) {
			bool iterar = true;
			// Sweeps repeat until one changes nothing. Each change turns idVelho into idNovo, so
			// with distinct ids the idVelho count drops on every repeated pass and the loop ends.
			while(iterar) {
				iterar = false;
				int vzCNovo;
				int vzCVelho;
				for(int iF = 0; iF < Fatias; iF++) {
					for(int iL = 0; iL < Linhas; iL++) {
						for(int iC = 0; iC < Colunas; iC++) {
							if(this[iF, iL, iC] == idNovo) {
								vzCNovo = ContaVizinhos7(idNovo, iL, iC, iF);
								vzCVelho = ContaVizinhos7(idVelho, iL, iC, iF);

								// This acts only on a voxel whose counted neighbours are all
								// idNovo or idVelho, with at most one of them idNovo.
								if(vzCVelho + vzCNovo == 6) {
									if(vzCNovo < 2) {
										// Next's upper bound is exclusive, giving a direction from
										// 1 to 6.
										int idSide = RandomGenerator.randNativo.Next(1, 7);
										int i;
										if(idSide == 1) {
											//Conecta por trais
											for(i = iC - 1; i > 0; i--) {
												if(this[iF, iL, i] == idVelho) {
													this[iF, iL, i] = idNovo;
													iterar = true;
												} else break;
											}
										} else if(idSide == 2) {
											//Conecta pela frente
											for(i = iC + 1; i < Colunas - 1; i++) {
												if(this[iF, iL, i] == idVelho) {
													this[iF, iL, i] = idNovo;
													iterar = true;
												} else break;
											}
										} else if(idSide == 3) {
											//Conecta pela direita
											for(i = iL - 1; i > 0; i--) {
												if(this[iF, i, iC] == idVelho) {
													this[iF, i, iC] = idNovo;
													iterar = true;
												} else break;
											}
										} else if(idSide == 4) {
											//Conecta pela esquerda
											for(i = iL + 1; i < Linhas - 1; i++) {
												if(this[iF, i, iC] == idVelho) {
													this[iF, i, iC] = idNovo;
													iterar = true;
												} else break;
											}
										} else if(idSide == 5) {
											//Conecta por cima
											for(i = iF - 1; i > 0; i--) {
												if(this[i, iL, iC] == idVelho) {
													this[i, iL, iC] = idNovo;
													iterar = true;
												} else break;
											}
										} else {
											//Conecta por baixo
											for(i = iF + 1; i < Fatias - 1; i++) {
												if(this[i, iL, iC] == idVelho) {
													this[i, iL, iC] = idNovo;
													iterar = true;
												} else break;
											}
										}

									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Novo método que conecta os voxels de ids que não apresentem vizinhos.
		/// </summary>
		public CFantomaSGI ConectaVoxelIsolado_0_1_2(byte idNovo, byte idVelho) {
			// All edits go to the phantom returned by ConectaVoxelIsolado_0_1. This phantom is
			// only read for its sizes, so both must have the same dimensions.
			CFantomaSGI fanConectauVz1 = ConectaVoxelIsolado_0_1(idNovo, idVelho);

			for(int iF = 0; iF < Fatias; iF++) {
				for(int iL = 0; iL < Linhas; iL++) {
					for(int iC = 0; iC < Colunas; iC++) {
						if(fanConectauVz1[iF, iL, iC] == idNovo) {
							int nvzCut = fanConectauVz1.ContaVizinhos27(idNovo, iL, iC, iF);
							if(nvzCut == 2) {
								EnumFacesVoi efaceCutInicial = fanConectauVz1.FaceUmVizinhoIgual(idNovo, iL, iC, iF);
								if(efaceCutInicial != EnumFacesVoi.Indefinido) {
									EnumFacesVoi efaceCheck = CBitmap.ObtemUmaFaceCVoi();
									while(efaceCheck == efaceCutInicial) efaceCheck = CBitmap.ObtemUmaFaceCVoi();
									if(efaceCheck == EnumFacesVoi.Esquerda) {
										//Conecta por trás
										for(int e = iC - 1; e > 0; e--) {
											if(fanConectauVz1[iF, iL, e] == idVelho) fanConectauVz1[iF, iL, e] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Direita) {
										//Conecta pela frente
										for(int e = iC + 1; e < Colunas - 1; e++) {
											if(fanConectauVz1[iF, iL, e] == idVelho) fanConectauVz1[iF, iL, e] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Traseira) {
										//Conecta pela direita
										for(int e = iL - 1; e > 0; e--) {
											if(fanConectauVz1[iF, e, iC] == idVelho) fanConectauVz1[iF, e, iC] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Frente) {
										//Conecta pela esquerda
										for(int e = iL + 1; e < Linhas - 1; e++) {
											if(fanConectauVz1[iF, e, iC] == idVelho) fanConectauVz1[iF, e, iC] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Acima) {
										//Conecta por cima
										for(int e = iF - 1; e > 0; e--) {
											if(fanConectauVz1[e, iL, iC] == idVelho) fanConectauVz1[e, iL, iC] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Abaixo) {
										//Conecta por baixo
										for(int e = iF + 1; e < Fatias - 1; e++) {
											if(fanConectauVz1[e, iL, iC] == idVelho) fanConectauVz1[e, iL, iC] = idNovo;
											else break;
										}
									} else return null;
								}
							}
						}
					}
				}
			}
			return fanConectauVz1;
		}

		/// <summary>
		/// Novo método que conecta os voxels de ids que não apresentem vizinhos.
		/// </summary>
		public CFantomaSGI ConectaVoxelIsolado_0_1(byte idNovo, byte idVelho) {
			CFantomaSGI fanConectau = ConectaVoxelIsolado(idNovo, idVelho);

			for(int iF = 0; iF < Fatias; iF++) {
				for(int iL = 0; iL < Linhas; iL++) {
					for(int iC = 0; iC < Colunas; iC++) {
						if(fanConectau[iF, iL, iC] == idNovo) {
							int nvzCut = fanConectau.ContaVizinhos27(idNovo, iL, iC, iF);
							// Only voxels with exactly one idNovo voxel counted by ContaVizinhos27
							// are extended.
							if(nvzCut == 1) {
								EnumFacesVoi efaceCutInicial = fanConectau.FaceUmVizinhoIgual(idNovo, iL, iC, iF);
								if(efaceCutInicial != EnumFacesVoi.Indefinido) {
									// The draw is repeated until it differs from the face of the
									// existing neighbour, so the new run leaves the voxel on
									// another side. A face outside the six handled ones makes the
									// method return null.
									EnumFacesVoi efaceCheck = CBitmap.ObtemUmaFaceCVoi();
									while(efaceCheck == efaceCutInicial) efaceCheck = CBitmap.ObtemUmaFaceCVoi();
									if(efaceCheck == EnumFacesVoi.Esquerda) {
										for(int e = iC - 1; e > 0; e--) {
											if(fanConectau[iF, iL, e] == idVelho) fanConectau[iF, iL, e] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Direita) {
										for(int e = iC + 1; e < Colunas - 1; e++) {
											if(fanConectau[iF, iL, e] == idVelho) fanConectau[iF, iL, e] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Traseira) {
										for(int e = iL - 1; e > 0; e--) {
											if(fanConectau[iF, e, iC] == idVelho) fanConectau[iF, e, iC] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Frente) {
										for(int e = iL + 1; e < Linhas - 1; e++) {
											if(fanConectau[iF, e, iC] == idVelho) fanConectau[iF, e, iC] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Acima) {
										for(int e = iF - 1; e > 0; e--) {
											if(fanConectau[e, iL, iC] == idVelho) fanConectau[e, iL, iC] = idNovo;
											else break;
										}
									} else if(efaceCheck == EnumFacesVoi.Abaixo) {
										for(int e = iF + 1; e < Fatias - 1; e++) {
											if(fanConectau[e, iL, iC] == idVelho) fanConectau[e, iL, iC] = idNovo;
											else break;
										}
									} else return null;
								}
							}
						}
					}
				}
			}
			return fanConectau;
		}

		/// <summary>
		/// Função que calcula a diferença do número de voxels presentes na imagem atual versus o número de voxels desejado.
		/// </summary>
		/// <param name="percVoxelsDesejado">Percentual de voxels desejado.</param>
		public int DiferencaNVoxels_Desejado_Menos_Atual(byte idASerContado, double percVoxelsDesejado) {
			// The product is truncated before dividing by 100: 1000 voxels at 12.57 % give
			// (int)12570 / 100 = 125. A positive result means voxels of idASerContado must be
			// added.
			int NVoxelsParaAtribuirIdDesejado = (int)(NVoxels * percVoxelsDesejado) / 100;
			int NFatiaAtballAtManchaExcedente = this.ContaVoxels(idASerContado);
			return NVoxelsParaAtribuirIdDesejado - NFatiaAtballAtManchaExcedente;
		}
		public static CFantomaSGI OuLogicoVoxelAVoxel(CFantomaSGI fan1, CFantomaSGI fan2) {
			CFantomaSGI fanRetorno = fan1.Clone();
			for(int i = 0; i < fanRetorno.NVoxels; i++) {
				// fan1 wins where both are non-zero; fan2 only fills fan1's zeros. fan2 must have
				// at least as many voxels as fan1.
				if(fan2[i] != 0 && fanRetorno[i] == 0)
					fanRetorno[i] = fan2[i];
			}
			return fanRetorno;
		}
		public CFantomaSGI AdicionaFantomaEmCentroCaixa(Point3D ptr3dCLFCaixa) {
			// The point's X, Y and Z are the box's columns, rows and slices.
			CFantomaSGI fanCxSaida = new CFantomaSGI(ptr3dCLFCaixa, 0);
			if(fanCxSaida.NVoxels < NVoxels) throw new Exception("O fantoma de saída deve ser maior ou igual do que o de entrada nas 3 dimensões!!!");
			//O tamanho do fantoma de entrada é sempre menor ou igual (par e impar) do que o tamanho do novo fantoma de saída.
			//Primeiro, determinaremos o número de voxels que sobrará de um lado e outro para auxílio.
			int nvoxKsobrou = fanCxSaida.Colunas - Colunas;
			int nvoxLsobrou = fanCxSaida.Linhas - Linhas;
			int nvoxFsobrou = fanCxSaida.Fatias - Fatias;
			//Determina-se o número de voxels que cada lado ficará para o centro caber exatamente na CLF
			int nVoxKSobraLado = nvoxKsobrou / 2;
			int nVoxLSobraLado = nvoxLsobrou / 2;
			int nVoxFSobraLado = nvoxFsobrou / 2;
			int kcomecoSaida = nVoxKSobraLado;
			int lcomecoSaida = nVoxLSobraLado;
			int fcomecoSaida = nVoxFSobraLado;
			int kfinalSaida = kcomecoSaida + Colunas;
			int lfinalSaida = lcomecoSaida + Linhas;
			int ffinalSaida = fcomecoSaida + Fatias;
			byte idValorL;
			for(int iF = fcomecoSaida; iF < ffinalSaida; iF++) {
				for(int iL = lcomecoSaida; iL < lfinalSaida; iL++) {
					for(int iC = kcomecoSaida; iC < kfinalSaida; iC++) {
						idValorL = this[iF - fcomecoSaida, iL - lcomecoSaida, iC - kcomecoSaida];
						// Zero source voxels are not copied, so the output keeps its initial value
						// there.
						if(idValorL != 0) fanCxSaida[iF, iL, iC] = this[iF - fcomecoSaida, iL - lcomecoSaida, iC - kcomecoSaida];
					}
				}
			}
			return fanCxSaida;
		}
		public CFantomaSGI AdicionaFantomaEmCentroCaixa(Size3D szi3dCLFCaixa) =>
			AdicionaFantomaEmCentroCaixa(CPoint3DCollection.ToPoint3D(szi3dCLFCaixa));

	}
}
