# Pruebas del sitio por HTTP, arrancado con start.sh; los correos se leen del Maildir mail/.
import email
import json
import mailbox
import os
import signal
import subprocess
import time
import urllib.error
import urllib.request
import uuid
from email import policy

import pytest

RAIZ = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
SITIO = os.path.join(RAIZ, 'src', 'WebSiteBralazo')
URL = 'http://127.0.0.1:8080/'


@pytest.fixture(scope='session', autouse=True)
def sitio():
    proceso = subprocess.Popen([os.path.join(RAIZ, 'start.sh')], start_new_session=True)
    for _ in range(120):
        try:
            urllib.request.urlopen(URL, timeout=5)
            break
        except OSError:
            time.sleep(1)
    yield
    os.killpg(proceso.pid, signal.SIGTERM)
    proceso.wait(30)


def enviar(ruta, cuerpo, tipo):
    peticion = urllib.request.Request(URL + ruta, data=cuerpo, headers={'Content-Type': tipo})
    try:
        with urllib.request.urlopen(peticion, timeout=60) as respuesta:
            return respuesta.status, respuesta.read().decode('utf-8')
    except urllib.error.HTTPError as error:
        return error.code, error.read().decode('utf-8')


def metodo(nombre, **parametros):
    estado, texto = enviar('index.aspx/' + nombre, json.dumps(parametros).encode(), 'application/json; charset=utf-8')
    return estado, json.loads(texto)


def correo(marca):
    buzon = mailbox.Maildir(os.path.join(RAIZ, 'mail'), factory=lambda f: email.message_from_binary_file(f, policy=policy.default))
    for mensaje in buzon:
        if marca in mensaje.get_body(('plain',)).get_content():
            return mensaje
    return None


def contacto(marca, **cambios):
    parametros = dict(parametro1=marca, parametro2='López', parametro3='8112345678', parametro4='ana@example.com',
                      parametro5='', parametro6='', parametro7='', parametro8='general')
    parametros.update(cambios)
    return metodo('EnviarCorreo', **parametros)[1]['d']


def test_pagina():
    estado, texto = enviar('', None, 'text/html')
    assert estado == 200 and 'id="form1"' in texto
    for campo in ('contactoComentarios', 'transparenciaPlaza', 'boletinEmail', 'bolsaArchivo', 'sLatitud'):
        assert 'id="%s"' % campo in texto


def test_contacto_general():
    marca = uuid.uuid4().hex
    assert contacto(marca, parametro7='Quiero una cotización').startswith('Mensaje enviado satisfactoriamente')
    mensaje = correo(marca)
    assert mensaje['Subject'] == 'Forma de Contacto I Bralazo'
    assert mensaje['From'] == 'ana@example.com' and mensaje['To'] == 'contacto@localhost'
    cuerpo = mensaje.get_body(('plain',)).get_content()
    for dato in ('López', 'ana@example.com', '8112345678', 'Comentarios: Quiero una cotización'):
        assert dato in cuerpo

    marca = uuid.uuid4().hex
    contacto(marca)
    assert 'Comentarios' not in correo(marca).get_body(('plain',)).get_content()


def test_contacto_transparencia():
    marca = uuid.uuid4().hex
    contacto(marca, parametro2='luis@example.com', parametro3='Plaza Fiesta', parametro4='', parametro8='transparencia')
    mensaje = correo(marca)
    assert mensaje['Subject'] == 'Forma de Contacto II Bralazo' and mensaje['From'] == 'luis@example.com'
    assert 'Plaza: Plaza Fiesta' in mensaje.get_body(('plain',)).get_content()


def test_contacto_solo_a_la_empresa():
    marca = uuid.uuid4().hex
    assert contacto(marca, parametro5='otro@example.com', parametro6='127.0.0.2').startswith('Mensaje enviado')
    assert correo(marca)['To'] == 'contacto@localhost'


def test_boletin_sin_repetidos():
    lista = os.path.join(SITIO, 'productos', '_14789_C.txt')
    antes = len(open(lista, encoding='utf-8').readlines()) if os.path.exists(lista) else 0
    marca = uuid.uuid4().hex + '@example.com'
    for _ in range(2):
        assert metodo('EnviarCorreoBoletin', parametro1=marca, parametro2='Ana')[1]['d'].startswith('Mensaje enviado')
    assert len(open(lista, encoding='utf-8').readlines()) == antes + 1
    metodo('EnviarCorreoBoletin', parametro1=marca[1:], parametro2='Ana')
    assert len(open(lista, encoding='utf-8').readlines()) == antes + 2


def bolsa(marca, archivo, contenido, **cambios):
    limite = uuid.uuid4().hex
    campos = dict(parametro1=marca, parametro2='ana@example.com', parametro3='8112345678', parametro4='Monterrey',
                  parametro7='Ventas', parametro8='Diez años')
    campos.update(cambios)
    partes = [('--%s\r\nContent-Disposition: form-data; name="%s"\r\n\r\n%s\r\n' % (limite, k, v)).encode() for k, v in campos.items()]
    partes.append(('--%s\r\nContent-Disposition: form-data; name="archivo"; filename="%s"\r\n\r\n' % (limite, archivo)).encode()
                  + contenido + ('\r\n--%s--\r\n' % limite).encode())
    return enviar('FileUploadHandler.ashx', b''.join(partes), 'multipart/form-data; boundary=' + limite)


def test_bolsa_de_trabajo():
    marca = uuid.uuid4().hex
    pdf = b'%PDF-1.4\n' + os.urandom(100000)
    estado, texto = bolsa(marca, 'cv_%s.pdf' % marca, pdf)
    assert estado == 200 and texto.startswith('Mensaje enviado satisfactoriamente')
    mensaje = correo(marca)
    assert mensaje['Subject'] == 'Forma Bolsa de trabajo Bralazo'
    adjuntos = list(mensaje.iter_attachments())
    assert [a.get_filename() for a in adjuntos] == ['cv_%s.pdf' % marca] and adjuntos[0].get_content() == pdf
    assert os.listdir(os.path.join(SITIO, 'cv')) == ['.gitkeep']

    marca = uuid.uuid4().hex
    estado, texto = bolsa(marca, 'cv.txt', b'hola', parametro5='otro@example.com', parametro6='127.0.0.2')
    assert texto.endswith('No se adjunto el archivo, ya que no es un tipo permitido.')
    mensaje = correo(marca)
    assert mensaje['To'] == 'contacto@localhost' and list(mensaje.iter_attachments()) == []

    estado, texto = bolsa(uuid.uuid4().hex, 'cv.pdf', pdf, parametro2='')
    assert estado == 200 and texto.startswith('ERROR: ')
    assert os.listdir(os.path.join(SITIO, 'cv')) == ['.gitkeep']


def calcula(sGrados, sTdiaria):
    parametros = dict(sGrados=sGrados, sTdiaria=sTdiaria, sMaterialTecho='0', sOrientacion='0', sFactor='1', sAncho='10',
                      sLargo='8', sNivel='1', sMaterialMuro='0', sLatitud='25')
    for lado in ('Norte', 'Sur', 'Este', 'Oeste'):
        parametros['sVentanas' + lado] = parametros['sPuertas' + lado] = '0'
    return metodo('CalculaCarga', **parametros)


def test_calculadora():
    estado, respuesta = calcula('35', 'M')
    resultado = json.loads(respuesta['d'])
    assert set(resultado) == {'dMuroTecho', 'dTecho', 'dMuro', 'dNoAislamiento', 'dMuroTechoAhorro', 'dTechoAhorro', 'dMuroAhorro',
                              'sMuroTechoPorcentaje', 'sTechoPorcentaje', 'sMuroPorcentaje', 'sMuroTechoPorcen2',
                              'sTechoPorcen2', 'sMuroPorcen2', 'sDiferenciaPorcen'}
    # A mano con las tablas de Datos (35 °C, oscilación M): muros de 10 x 3 al norte y sur, 8 x 3 al este y oeste,
    # CLTD 7, 9, 13 y 13 (el oeste usa la fila del este), techo 26, piso 7; muro y techo del material 0 sin aislante.
    u_muro = 1 / (0.034688497 + 0.12 / 0.9610 + 0.108695652 + 0.12 + 0.044)
    u_techo = 1 / (0.044 + 0.0026 + 0.10 / 2.9 + 0.108695652 + 0.16)
    esperado = (30 * 7 + 30 * 9 + 24 * 13 + 24 * 13) * u_muro + 80 * 26 * u_techo + 80 * 7 * 1.073879432
    assert resultado['dNoAislamiento'] == round(esperado, 2)

    estado, respuesta = calcula('29', 'H')
    assert estado == 500 and 'd' not in respuesta and respuesta['Message']
