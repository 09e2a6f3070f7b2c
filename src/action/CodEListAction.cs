using System;
using JalvaTor.Framework.action;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using JalvaTor.Framework.exception;
using JalvaTor.Grain.util.exception;

namespace JalvaTor.Grain.action
{
	// --------------------------------------- //
	// CodEList
	// Контроллер Едизм 
	// --------------------------------------- //
	public class CodEListAction : AbstractModelListAction<Ecod>
	{
		public override Ecod getNewModel ()
		{
			return new Ecod ();
		}

		protected override JalvaTor.Framework.manager.IModelManager<Ecod> getModelManager ()
		{
			return CodEManager.Instance;
		}

		/// <summary>
		/// Проверка на существования такого значения и добавления в справочник Едизм
		/// </summary>
		/// <param name="value">Значения</param>
		/// <exception cref="AppAddNewReferenceElement">Элемент справочника уже существует</exception>
		public void InsertNew(string value)
		{
			ICodEManager manager = CodEManager.Instance;
			// Duplicates are checked by title before anything is built, so an existing value never
			// reaches the database.
			bool exist = manager.IsElementByTitleExists (value);

			if (exist) {
				throw new AppAddNewReferenceElement("reference_element_exists");
			}

			// createModel takes no arguments, so the new element is passed to it through
			// this.model.
			this.model = new Ecod (value);

			try {

				this.createModel();

			} catch (AppException e) {
				//сработает если генетор id не сгенерировался
				throw e;
			} catch (Exception e) {
				//что-то пошло не так при вставке в БД
				throw new AppException("error_create_ecod", e);
			}
			// Success is also reported by throwing, with the key reference_element_added; callers
			// must catch AppAddNewReferenceElement and tell the outcome by its key.
			throw new AppAddNewReferenceElement("reference_element_added");
		}

		/// <summary>
		/// Очистить справочник Едизм (только загруженные данные с XLS).
		/// </summary>
		public void Clear()
		{
			ICodEManager manager = new CodEManager ();
			manager.ClearReference ();
		}
	}
}
